/*
 * Groups consecutive lines in the style "1. " into an ordered list, removing the number marker
 * from each line before making it a pending item.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class OrderedListRule : IRule
    {
        /// <summary>
        /// Only one digit before the dot is matched, so a "12. x" line neither starts a run nor
        /// continues one.
        /// </summary>
        Regex _listRegex = new Regex(@"^( *\d\. [^\n]*(\n *\d\. [^\n]*)*\n?)", RegexOptions.Multiline);
        /// <summary>
        /// Finds a marker anywhere in a line, not only at its start.
        /// </summary>
        Regex _singleRegex = new Regex(@" *\d\. ");

        public MatchCollection Matches(string src)
        {
            return _listRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            var list = new RichTextListElement() { Elements = new List<Element>(), Style = "ordered" };
            foreach (var item in match.Value.ToLines())
            {

                var value = item;
                // Replace removes every occurrence of the matched marker text, so "1. buy" gives
                // "buy".
                foreach (Match s in _singleRegex.Matches(item))
                {
                    value = item.Replace(s.Value, "");
                }
                list.Elements.Add(new PendingElement(value));
            }
            return list;
        }
    }
}
