/*
 * Finds "<!everyone>" mentions, with or without a "|label" part, and turns each into a broadcast
 * element.
 */
using System;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class AtEveryoneRule : IRule
    {
        Regex _atEveryone = new Regex(@"<!everyone(\|([^>]*))?>");

        public MatchCollection Matches(string src)
        {
            return _atEveryone.Matches(src);
        }

        public Element Parse(Match match)
        {
            // Removes the angle brackets and "!" but keeps any label part: "<!everyone>" gives
            // "everyone", and "<!everyone|all>" gives "everyone|all".
            var text = match.Value.Replace("<!everyone" + match.Groups[1].Value + ">", "everyone" + match.Groups[1].Value);

            return new BroadCastElement() { Range = text };
        }
    }
}
