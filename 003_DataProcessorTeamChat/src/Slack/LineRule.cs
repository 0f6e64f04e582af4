/*
 * Splits text into lines, empty ones included, and wraps each line in a rich-text section holding
 * one pending element for later inline parsing.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class LineRule : IRule
    {
        Regex _line = new Regex(@"^.*$", RegexOptions.Multiline);

        public MatchCollection Matches(string src)
        {
            return _line.Matches(src);
        }

        public Element Parse(Match match)
        {
            var value = match.Value;
            // Drops only one leading space, and only when something follows it, so "  a" becomes "
            // a" while " " stays " ".
            if (value.StartsWith(" ") && value.Length > 1)
            {
                value = value.Substring(1);
            }
            return new RichTextSectionElement()
            {
                Elements = new List<Element>() { new PendingElement(value) }
            };
        }
    }
}
