/*
 * Finds channel-wide mentions such as "<!channel>" or "<!channel|label>" and turns each into a
 * broadcast element whose range is always "channel", whatever the label says.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class AtChannelRule : IRule
    {
        Regex _atChannel = new Regex(@"<!channel(\|([^>]*))?>");

        public MatchCollection Matches(string src)
        {
            return _atChannel.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new BroadCastElement() { Range = "channel" };
        }
    }
}
