/*
 * Finds six-digit hex colour codes such as "#1a2B3c" that stand apart from word characters, and
 * wraps each one in a color element.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class ColorRule : IRule
    {
        /// <summary>
        /// The match also takes the non-word character on either side, so " #ffffff." reaches
        /// ColorElement as " #ffffff.", spaces and punctuation included.
        /// </summary>
        Regex _line = new Regex(@"(\W|^)#[0-9a-fA-F]{6}(\W|$)", RegexOptions.Multiline);

        public MatchCollection Matches(string src)
        {
            return _line.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new ColorElement(match.Value);
        }
    }
}
