/*
 * Wraps each piece of text that ".*" matches in a trimmed text element.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class TextRule : IRule
    {
        /// <summary>
        /// Without Multiline, "." stops at each newline, and empty matches also occur, so "ab"
        /// gives "ab" and then "" at the end.
        /// </summary>
        Regex _textRule = new Regex(@".*");

        public MatchCollection Matches(string src)
        {
            return _textRule.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new TextElement(match.Value.Trim());
        }
    }
}
