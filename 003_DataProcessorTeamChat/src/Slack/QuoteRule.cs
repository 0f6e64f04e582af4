using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class QuoteRule : IRule
    {
        /// <summary>
        /// The input is HTML-escaped, so "&gt;" arrives as "&amp;gt;".
        /// </summary>
        Regex _blockQuoteRegex = new Regex(@"^( *&gt;[^\n]*(\n *&gt;[^\n]*)*\n?)", RegexOptions.Multiline);

        public MatchCollection Matches(string src)
        {
            return _blockQuoteRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            var element = new RichTextQuoteElement();
            // Every "&gt;" is removed and the block becomes one pending element: "&gt; hi\n&gt;
            // yo" gives " hi\n yo".
            var value = match.Value.Replace("&gt;", "");
            element.Elements.Add(new PendingElement(value));
            return element;
        }
    }
}
