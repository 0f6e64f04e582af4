/*
 * Turns a styled text element into HTML in several steps. It escapes angle brackets, then replaces
 * emoji matches and, for bot messages, ColorRule matches with their HTML. Next it wraps the text
 * in b, i and s tags and, for code style, in a bordered monospace span whose sides depend on
 * CodeStart, CodeMiddle and CodeEnd as set by the section and quote converters. Newlines then
 * become block spans, and the result goes in a pre-wrap span.
 */
using Util.SlackOfflineAPI.Objects;
using Util.SlackOfflineAPI;
using System.Text.RegularExpressions;

namespace Data.Processor.TeamChat.Slack
{
    internal class TextElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<TextElement>
    {
        public HtmlTag Convert(TextElement obj)
        {
            string boldHead = "<b>";
            string boldEnd = "</b>";
            string italicHead = "<i>";
            string italicEnd = "</i>";
            string deleteHead = "<s>";
            string deleteEnd = "</s>";
            string styleEnd = "</span>";
            // Escaping comes first, so the emoji and color HTML inserted afterward keeps its tags.
            string content = obj.Text.Replace("<", "&lt;").Replace(">", "&gt;");

            var rule = new EmojiRule();
            foreach (Match match in rule.Matches(content))
            {
                content = content.Replace(match.Value, rule.Parse(match).ToHtml(this.SlackService));
            }
            if (obj.IsBotMessage)
            {
                var botRule = new ColorRule();
                foreach (Match match in botRule.Matches(content))
                {
                    content = content.Replace(match.Value, botRule.Parse(match).ToHtml(this.SlackService));
                }
            }

            // Each style wraps what is already there, so bold and italic gives <i><b>x</b></i>,
            // and strike goes outside both.
            if (obj.Style?.Bold == true)
            {
                content = $"{boldHead}{content}{boldEnd}";
            }
            if (obj.Style?.Italic == true)
            {
                content = $"{italicHead}{content}{italicEnd}";
            }
            if (obj.Style?.Strike == true)
            {
                content = $"{deleteHead}{content}{deleteEnd}";
            }
            if (obj.Style?.Code == true)
            {
                string borderStyle = "padding: 2px 3px 1px;border: 1px solid #D9D9D9;color: #e01e5a;font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;";
                // A lone code element gets all corners rounded. A run's start keeps the left
                // corners and drops its right border, a middle drops both side borders and
                // paddings, and an end keeps the right corners, so adjacent spans read as one box.
                // With no flag set, the base style is used, with full borders and no rounding.
                if (obj.Style.CodeStart && obj.Style.CodeEnd)
                {
                    borderStyle += "border-radius: 3px;";
                }
                else if (obj.Style.CodeStart)
                {
                    borderStyle += "border-radius: 3px 0px 0px 3px;padding-right: 0;border-right: 0;";
                }
                else if (obj.Style.CodeMiddle)
                {
                    borderStyle += "padding-left: 0;border-left: 0;padding-right: 0;border-right: 0;";
                }
                else if (obj.Style.CodeEnd)
                {
                    borderStyle += "border-radius: 0px 3px 3px 0px;padding-left: 0;border-left: 0;";
                }
                content = $"<span style=\"{borderStyle}\">{content}{styleEnd}";
            }
            // This check runs after styling, so a styled single newline such as "<b>\n</b>" does
            // not become a br.
            if (content.Equals("\n"))
            {
                return HtmlTag.Span("<br>");
            }
            // Only content made entirely of newlines gets 8px spacers and tab expansion, after one
            // leading newline is dropped; e.g. "\n\n" becomes one spacer. Other content gets
            // zero-height block spans that act as line breaks.
            if (string.IsNullOrEmpty(content.Replace("\n", "")))
            {
                if (content.StartsWith("\n"))
                {
                    content = content.Substring(1);
                }
                content = content.Replace("\n", "<span style=\"display:block;height:8px;\"></span>").Replace("\t", "    ");
            }
            else
            {
                content = content.Replace("\n", "<span style=\"display:block\"></span>");
            }
            // Literal brackets were escaped above, so any "<!" can only come from inserted emoji
            // or color HTML; a space is put after its "<".
            content = content.Replace("<!", "< !");
            return HtmlTag.Span($"<span style=\"white-space:pre-wrap;word-wrap:break-word;\">{content}</span>");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is TextElement, "Input obj shoule be TextElement");

            return this.Convert(obj as TextElement);
        }
    }
}
