/*
 * Renders an email attachment's header as an HTML table with From, To and CC rows, an optional
 * Subject row and a Date row. The address rows come from each field's own ToHtml with a label and
 * are left out when the field is null. The subject is HTML-escaped and its emoji shortcodes are
 * swapped for their alt text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using System.Linq;

namespace Data.Processor.TeamChat.Slack
{
    public static class IEmailFileExtensions
    {
        public static string ToHtml(this IEmailFile file)
        {
            DateTime time;
            StringBuilder sb = new StringBuilder();
            sb.Append("<table><tbody>").
                Append(file.From?.ToHtml("From")).
                Append(file.To?.ToHtml("To")).
                Append(file.Cc?.ToHtml("CC"));
            if (!string.IsNullOrEmpty(file.Subject))
            {
                // The '&' is escaped first so that the entities added by the later replacements
                // are not escaped a second time. The escaped subject is used both in the title
                // attribute and as the visible text.
                var subject = file.Subject.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
                subject = ParseEmoji(subject);
                sb.Append("<tr><td style='padding-right:15px;min-width:50px;'>Subject</td><td><span title=\"" + subject + "\" style=\"text-overflow:ellipsis;overflow:hidden;width:500px;display:block;white-space:nowrap;\">" + subject + "</span></td></tr>");
            }
            // When Created cannot be converted, GetValueOrDefault gives DateTime.MinValue, and the
            // Date row shows that value.
            time = file.Created.ToDateTime().GetValueOrDefault();
            sb.Append("<tr><td style='padding-right:15px;min-width:50px;'>Date</td><td>" +
                      time.ToString(CommonConverter.TimeZone, CommonConverter.DateTimeFormat) +
                      "</td></tr>");
            sb.Append("</tbody></table>");

            return sb.ToString();
        }

        /// <summary>
        /// Replaces known ":name:" shortcodes in the text with the built-in emoji's Alt value. The
        /// regex captures text between neighbouring colons, so "x:a:b:c" yields "a" and "b". Only
        /// segments that exist in the built-in emoji table are replaced, and unknown ones stay as
        /// typed.
        /// </summary>
        private static string ParseEmoji(string text)
        {
            string messageContent = text;
            string pattern = @"(?<=:).*?(?=:)";
            foreach (var obj in Regex.Matches(text, pattern))
            {
                var emojiValue = obj?.ToString();
                if (!string.IsNullOrEmpty(emojiValue))
                {
                    string emojiKey = ":" + emojiValue + ":";
                    if (BuiltInEmoji.Instance.Emojis.ContainsKey(emojiKey))
                    {
                        // Replace covers every occurrence of the shortcode. A null Alt removes the
                        // shortcode from the text.
                        messageContent = messageContent.Replace(emojiKey, BuiltInEmoji.Instance.Emojis[emojiKey]?.Alt);
                    }
                }
            }

            return messageContent;
        }
    }
}
