/*
 * Renders a color value as its text followed by a small swatch of that color. It then wraps the
 * result in bold, italic, strike or inline-code markup according to Style. Newlines become line
 * breaks and the result is nested in an outer span.
 */
using System;
using System.Text;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ColorElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<ColorElement>
    {
        public HtmlTag Convert(ColorElement obj)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string text = obj.Value;

            // Text before the first '#' is kept as a prefix. If Value has no '#', IndexOf returns
            // -1 and Substring throws. From the '#', at least seven characters must remain for
            // Substring(0, 7).
            if (!text.StartsWith("#"))
            {
                stringBuilder.Append(text.Substring(0, text.IndexOf("#")));
                text = text.Substring(text.IndexOf("#"));
            }

            // Worked example: Value "fg #ff0000 bar" gives the prefix "fg ", then "#ff0000", a
            // swatch div with background #ff0000, and finally the remainder " bar".
            stringBuilder.Append(text.Substring(0, 7));
            stringBuilder.Append($"<div style=\"background:{text.Substring(0, 7)}; border:1px solid; border-radius:3px; display:inline-block; height:13px; margin:0 0 -1px 2px; width:13px\"></div>");

            if (text.Length > 7)
            {
                stringBuilder.Append(text.Substring(7));
            }

            text = stringBuilder.ToString();
            string htmlB = "<b>";
            string htmlEB = "</b>";
            string htmlI = "<i>";
            string htmlEI = "</i>";
            string htmlS = "<s>";
            string htmlES = "</s>";
            string spanEnds = "</span>";
            // The wrappers nest in a fixed order. Bold is innermost and strike is outermost, so
            // all three give "<s><i><b>...</b></i></s>".
            if (obj.Style?.Bold == true)
            {
                text = htmlB + text + htmlEB;
            }

            if (obj.Style?.Italic == true)
            {
                text = htmlI + text + htmlEI;
            }

            if (obj.Style?.Strike == true)
            {
                text = htmlS + text + htmlES;
            }

            if (obj.Style?.Code == true)
            {
                // Code style resets the text to the raw Value. This drops the swatch and any bold,
                // italic or strike wrapping built above.
                text = obj.Value;
                var codeStyle = "padding: 2px 3px 1px;border: 1px solid #D9D9D9;color: #e01e5a;font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;";
                // The position flags shape a code run that spans several elements. A run that both
                // starts and ends here gets full rounded corners. A start gets only left corners
                // and no right border, a middle gets neither side border, and an end gets only
                // right corners.
                if (obj.Style.CodeStart && obj.Style.CodeEnd)
                {
                    codeStyle += "border-radius: 3px;";
                }
                else if (obj.Style.CodeStart)
                {
                    codeStyle += "border-radius: 3px 0px 0px 3px;padding-right: 0;border-right: 0;";
                }
                else if (obj.Style.CodeMiddle)
                {
                    codeStyle += "padding-left: 0;border-left: 0;padding-right: 0;border-right: 0;";
                }
                else if (obj.Style.CodeEnd)
                {
                    codeStyle += "border-radius: 0px 3px 3px 0px;padding-left: 0;border-left: 0;";
                }

                text = "<span style=\"" + codeStyle + "\">" + text + spanEnds;
            }

            // Newlines are turned into line breaks after all wrapping, so this also applies to
            // code text. Every "<!" sequence is split by a space.
            text = text.Replace("\n", "<br />");
            text = text.Replace("<!", "< !");
            return HtmlTag.Span($"<span>{text}</span>", "");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ColorElement, "Input obj should be RichTextListElement");
            return Convert(obj as ColorElement);
        }
    }
}
