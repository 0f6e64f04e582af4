/*
 * Turns date tokens of the form "<!date^stamp^format^link|fallback>" into date elements, or into
 * plain text holding the raw token if building the element throws.
 */
using System;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class DateRule : IRule
    {
        /// <summary>
        /// Group 1 is the timestamp, group 2 the format, group 4 the optional link and group 6 the
        /// optional fallback text.
        /// </summary>
        Regex _dateRegex = new Regex(@"<!date\^([^|>^]+)\^([^|>^]+)(\^([^|>^]+))?(\|([^>]*))?>");

        public MatchCollection Matches(string src)
        {
            return _dateRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            try
            {
                // The last group is group 6, the fallback, which is empty when the token has no
                // "|" part.
                return new DateElement()
                {
                    Timestamp = match.Groups[1].Value,
                    Fallback = match.Groups[match.Groups.Count - 1].Value
                };
            }
            catch (Exception) { }

            return new TextElement() { Text = match.Value };
        }
    }
}
