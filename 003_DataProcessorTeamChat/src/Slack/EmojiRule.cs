/*
 * Turns ":name:" shortcodes into emoji elements whose name is the text between the colons.
 */
using System;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class EmojiRule : IRule
    {
        /// <summary>
        /// The name needs at least two characters and no whitespace, so ":+1:" matches with the
        /// name "+1", while ":a:" on its own does not match.
        /// </summary>
        Regex _emojiRegex = new Regex(@":([^:]\S+?):");

        public MatchCollection Matches(string src)
        {
            return _emojiRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            try
            {
                return new EmojiElement()
                {
                    Name = match.Groups[1].Value
                };
            }
            catch (Exception) { }
            // Falls back to the whole match, colons included.
            return new EmojiElement()
            {
                Name = match.Value
            };
        }
    }
}
