/*
 * Renders a preformatted rich-text block as a span whose value is a bordered, monospaced div
 * holding the HTML of each child element in order. A null child adds nothing, because the
 * null-conditional call yields null and StringBuilder.Append skips a null string.
 */
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class RichTextPreformattedElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<RichTextPreformattedElement>
    {
        public HtmlTag Convert(RichTextPreformattedElement obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            // The inline style gives the code-block look: 8px padding, a light gray 1px border
            // with 3px rounded corners, a 12px monospace font and no ligatures.
            string text = "<div style =\"padding: 8px;border: 1px solid #D9D9D9;border-radius: 3px;font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;\">";
            stringBuilder.Append(text);
            foreach (Element element in obj.Elements)
            {
                stringBuilder.Append(element?.ToHtml(this.SlackService));
            }
            stringBuilder.Append("</div>");
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is RichTextPreformattedElement, "Input obj should be RichTextProformattedElement");

            return this.Convert(obj as RichTextPreformattedElement);
        }
    }
}
