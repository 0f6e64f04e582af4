/*
 * Matches runs of bullet, dash or single-digit numbered lines and turns each run into an unstyled
 * list of pending items.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class ListRule : IRule
    {
        /// <summary>
        /// Each alternative continues only with lines that carry its own marker, so a bullet line
        /// followed by a dash line gives two matches, and "\d\." takes a single digit, so "10. x"
        /// is not a list line.
        /// </summary>
        Regex _listRegex = new Regex(@"^( *• [^\n]*(\n *• [^\n]*)*\n?)|^( *- [^\n]*(\n *- [^\n]*)*\n?)|^( *\d\. [^\n]*(\n *\d\. [^\n]*)*\n?)", RegexOptions.Multiline);

        public MatchCollection Matches(string src)
        {
            return _listRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            var list = new RichTextListElement() { Elements = new List<Element>() };
            foreach (var item in match.Value.ToLines())
            {
                // Lines keep their markers.
                list.Elements.Add(new PendingElement(item));
            }
            return list;
        }
    }
}
