/*
 * Renders a date element as text in a span, optionally wrapped in a link that opens in a new tab.
 * The Element overload checks the type and delegates here.
 */
using System;
using System.Net;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class DateElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<DateElement>
    {
        public HtmlTag Convert(DateElement obj)
        {
            // A non-empty Fallback wins, with every " PST" removed. Otherwise the Timestamp is
            // converted and formatted in the round-trip "o" pattern, and a null conversion leaves
            // the text null.
            string text = !string.IsNullOrEmpty(obj.Fallback) ? obj.Fallback.Replace(" PST", "") : obj.Timestamp.ToDateTime()?.ToString("o");
            if (!string.IsNullOrEmpty(obj.Url))
            {
                // Only the URL is HTML-encoded; the link title is empty, and the date text is
                // inserted as is.
                text = string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", WebUtility.HtmlEncode(obj.Url), "", text);
            }

            return HtmlTag.Span(text, "");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is DateElement, "The input element should be date element.");
            return Convert(obj as DateElement);
        }
    }
}
