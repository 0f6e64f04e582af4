/*
 * Turns backtick-delimited spans into text elements styled as code.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class InlineCodeRule : IRule
    {
        /// <summary>
        /// The closing run must be as long as the opening run and must not be followed by another
        /// backtick, so "``a`b``" gives "a`b".
        /// </summary>
        Regex _inlineCodeRegex = new Regex(@"(`+)([\s\S]*?[^`])\1(?!`)");

        public MatchCollection Matches(string src)
        {
            return _inlineCodeRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new TextElement()
            {
                Text = match.Value.Trim('`'),
                Style = new TextStyle() { Code = true }
            };
        }
    }
}
