/*
 * Renders a date picker action element as a date input prefilled with the element's InitialDate.
 * The Element overload checks the type and delegates here.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class DatePickerActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<DatePickerActionElement>
    {
        public HtmlTag Convert(DatePickerActionElement obj)
        {
            // Temp, because send message with slack can't work well.
            HtmlTag htmlTag = HtmlTag.Span("", "");
            // InitialDate is concatenated into the value attribute unencoded. A null InitialDate
            // gives an empty value.
            htmlTag.Value = "<input type=\"date\" value=\"" + obj.InitialDate + "\"/>";
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is DatePickerActionElement, "Input should be DatePickerActionElement");
            return Convert(obj as DatePickerActionElement);
        }
    }
}
