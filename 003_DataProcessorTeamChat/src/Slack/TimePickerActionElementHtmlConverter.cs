/*
 * Renders a time picker as a span holding an HTML time input whose value is the encoded string
 * form of InitialTime. A null InitialTime interpolates to an empty value.
 */
using System.Net;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class TimePickerActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<TimePickerActionElement>
    {
        public HtmlTag Convert(TimePickerActionElement obj)
        {
            return HtmlTag.Span($"<input type=\"time\" value=\"{WebUtility.HtmlEncode($"{obj.InitialTime}")}\">");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is TimePickerActionElement, "Input should be TimePickerActionElement");

            return this.Convert(obj as TimePickerActionElement);
        }
    }
}
