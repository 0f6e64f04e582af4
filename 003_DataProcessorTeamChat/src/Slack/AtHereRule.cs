/*
 * Finds "<!here>" mentions, with or without a "|label" part, and turns each into a broadcast
 * element whose range is always "here".
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class AtHereRule : IRule
    {
        Regex _atHereRegex = new Regex(@"<!here(\|([^>]*))?>");

        public MatchCollection Matches(string src)
        {
            return _atHereRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new BroadCastElement() { Range = "here" };
        }
    }
}
