/*
 * Groups consecutive lines that start with "• " into one list styled "bullet", and each line
 * becomes a pending list item.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class BulletedListRule : IRule
    {
        /// <summary>
        /// One match is a whole run of bullet lines plus at most one trailing newline, so a line
        /// with any other start ends the run.
        /// </summary>
        Regex _listRegex = new Regex(@"^( *• [^\n]*(\n *• [^\n]*)*\n?)", RegexOptions.Multiline);

        public MatchCollection Matches(string src)
        {
            return _listRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            var list = new RichTextListElement() { Elements = new List<Element>(), Style = "bullet" };
            foreach (var item in match.Value.ToLines())
            {
                // Bullet characters are trimmed first and then surrounding whitespace, so "• milk"
                // gives "milk".
                list.Elements.Add(new PendingElement(item.Trim('•').Trim()));
            }
            return list;
        }
    }
}
