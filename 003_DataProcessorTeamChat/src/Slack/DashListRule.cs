/*
 * Groups consecutive lines that start with "- " into one list element with no style set, with one
 * pending item per line.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class DashListRule : IRule
    {
        Regex _listRegex = new Regex(@"^( *- [^\n]*(\n *- [^\n]*)*\n?)", RegexOptions.Multiline);

        public MatchCollection Matches(string src)
        {
            return _listRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            var list = new RichTextListElement() { Elements = new List<Element>() };
            foreach (var item in match.Value.ToLines())
            {
                // Lines are kept whole, so "- eggs" stays "- eggs", dash included, for whatever
                // parses the pending text later.
                list.Elements.Add(new PendingElement(item));
            }
            return list;
        }
    }
}
