/*
 * Renders a rich-text list as an ordered or unordered HTML list with 20px left padding. Each child
 * element is rendered through its own ToHtml and wrapped in li, and the list is returned inside a
 * div.
 */
using System;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class RichTextListElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<RichTextListElement>
    {
        public HtmlTag Convert(RichTextListElement obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            // A Style that matches "ordered" under Eq selects ol; any other value selects ul. The
            // same flag picks the matching closing tag.
            bool flag = "ordered".Eq(obj.Style);
            stringBuilder.Append(flag ? "<ol style=\"padding-left: 20px;margin-bottom: 0px;\">" : "<ul style=\"padding-left: 20px;margin-bottom: 0px;\">");
            foreach (Element element in obj.Elements)
            {
                stringBuilder.Append("<li>" + element.ToHtml(this.SlackService) + "</li>");
            }
            stringBuilder.Append(flag ? "</ol>" : "</ul>");
            return HtmlTag.Div($"{stringBuilder.ToString()}");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is RichTextListElement, "Input obj should be RichTextListElement");

            return this.Convert(obj as RichTextListElement);
        }
    }
}
