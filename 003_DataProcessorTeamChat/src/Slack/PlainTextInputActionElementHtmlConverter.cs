/*
 * Renders a plain-text input element as a span holding a text input box. With no initial value,
 * the placeholder's HTML is stripped of tags and HTML-decoded to serve as the box value. The
 * chosen value is encoded again when written, and MinLength and MaxLength fill the min and max
 * attributes.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class PlainTextInputActionElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<PlainTextInputActionElement>
    {
        public HtmlTag Convert(PlainTextInputActionElement obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(obj.Placeholder?.ToHtml(this.SlackService));
            // Example: placeholder HTML "<span>a &amp; b</span>" becomes "a & b" here and is
            // written back as "a &amp; b".
            string value = string.IsNullOrEmpty(obj.InitialValue) ? WebUtility.HtmlDecode(Regex.Replace(stringBuilder.ToString(), "<[^>]*>", string.Empty)) : obj.InitialValue;
            htmlTag.Value = $"<input type=\"text\"  value=\"{WebUtility.HtmlEncode(value)}\"/ min=\"{obj.MinLength}\" max=\"{obj.MaxLength}\">";
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is PlainTextInputActionElement, "Input should be PlainTextInputActionElement");

            return this.Convert(obj as PlainTextInputActionElement);
        }
    }
}
