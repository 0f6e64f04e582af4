// Stands in for Util.ChatUtil.HtmlExtension: HTML fragments and the Teams emoji rewrite used when a message is rebuilt.
using System.Net;
using HtmlAgilityPack;

namespace Util.ChatUtil
{
    public static class HtmlExtension
    {
        private const string EmojiImageFormat = "https://statics.teams.cdn.office.net/evergreen-assets/personal-expressions/v2/assets/emoticons/{0}/default/{1}_f.png";

        public static string AppendHtmlDiv(this string html)
        {
            return "<div>" + html + "</div>";
        }

        public static string AppendHtmlSpan(this string html)
        {
            return "<span>" + html + "</span>";
        }

        public static string GetLinkSpanInHtml(this string text)
        {
            return "<span style=\"color:#6264A7;font-weight:600;\">" + text + "</span>";
        }

        public static void ReplaceEmoji(this HtmlNode node, int size, bool changeFormat)
        {
            string alt = node.GetAttributeValue("alt", string.Empty);
            string id = node.GetAttributeValue("id", string.Empty);
            string replacement;
            if (changeFormat && !string.IsNullOrEmpty(id))
            {
                replacement = string.Format("<img src=\"{0}\" alt=\"{1}\" width=\"{2}\" height=\"{2}\" style=\"vertical-align:bottom\"/>", string.Format(EmojiImageFormat, WebUtility.UrlEncode(id), size), WebUtility.HtmlEncode(alt), size);
            }
            else
            {
                replacement = string.Format("<span style=\"font-size:{0}px\">{1}</span>", size, WebUtility.HtmlEncode(string.IsNullOrEmpty(alt) ? node.InnerText : alt));
            }
            node.ParentNode.ReplaceChild(HtmlNode.CreateNode(replacement), node);
        }
    }
}
