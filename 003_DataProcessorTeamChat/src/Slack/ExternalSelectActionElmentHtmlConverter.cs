/*
 * Renders an external select as a static HTML select inside a span. The select has a hidden first
 * option holding the placeholder's HTML, followed by one option per entry's text. Both are
 * rendered through the ToHtml extension with this converter's SlackService. Null or empty Options
 * produce only the placeholder option. The Element overload checks the type, then delegates.
 */
using System;
using System.Text;
using Data.Wrapper.SlackChat;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ExternalSelectActionElmentHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<ExternalSelectActionElment>
    {
        public HtmlTag Convert(ExternalSelectActionElment obj)
        {
            var tag = HtmlTag.Span("", "");
            var builder = new StringBuilder();
            builder.Append("<select>");
            // A null Placeholder gives an empty option.
            builder.Append("<option style=\"display: none\">" + obj.Placeholder?.ToHtml(SlackService) + "</option>");
            if (obj.Options?.Count > 0)
            {
                foreach (var item in obj.Options)
                {
                    builder.Append("<option>" + item.Text?.ToHtml(SlackService) + "</option>");
                }
            }
            builder.Append("</select>");
            tag.Value = builder.ToString();
            return tag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ExternalSelectActionElment, "Input should be ExternalSelectActionElment");
            return Convert(obj as ExternalSelectActionElment);
        }
    }
}
