/*
 * Finds channel references such as "<#C123|name>" and returns a channel element that holds only
 * the id from group 1, so the name after "|" is dropped.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class ChannelRule : IRule
    {
        Regex _channelRegex = new Regex(@"<#([^|>]+)(\|([^>]*))?>");

        public MatchCollection Matches(string src)
        {
            return _channelRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new ChannelElement() { ChannelId = match.Groups[1].Value };
        }
    }
}
