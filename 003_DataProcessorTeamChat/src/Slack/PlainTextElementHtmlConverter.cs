/*
 * Turns a plain-text element into a pre-wrap span: angle brackets are escaped, EmojiRule matches
 * are swapped for their HTML, and newlines become 8px block spacers. Text that is exactly one
 * newline becomes a br instead.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class PlainTextElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<PlainTextElement>
    {
        public HtmlTag Convert(PlainTextElement obj)
        {
            // Escaping runs before the emoji step, so the HTML inserted for emojis keeps its own
            // tags.
            var text = obj.Text.Replace("<", "&lt;").Replace(">", "&gt;");
            var rule = new EmojiRule();
            foreach (Match match in rule.Matches(text))
            {
                text = text.Replace(match.Value, rule.Parse(match).ToHtml(this.SlackService));
            }
            if (text.Equals("\n"))
            {
                return HtmlTag.Span("<br>");
            }
            // One leading newline is dropped so the text does not open with a spacer; e.g.
            // "\nhi\nyo" gives hi, one spacer, yo.
            if (text.StartsWith("\n"))
            {
                text = text.Substring(1);
            }

            text = text.Replace("\n", "<span style=\"display: block;height: 8px;\"></span>").Replace("\t", "    ");
            // Literal brackets were escaped above, so any "<!" here can only come from inserted
            // emoji HTML; a space is put after its "<".
            text = text.Replace("<!", "< !");

            return HtmlTag.Span(
                $"<span style=\"white-space:pre-wrap\">{text}</span>");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is PlainTextElement, "Input obj shoule be PlainTextElement");

            return this.Convert(obj as PlainTextElement);
        }
    }
}
