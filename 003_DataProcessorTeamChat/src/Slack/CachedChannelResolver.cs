/*
 * Channel resolver whose Resolve returns null for any key, so callers get no Conversation back.
 */
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class CachedChannelResolver : IResolver<Conversation>
    {
        ChannelResolver _interalResolver = new ChannelResolver();

        public Conversation Resolve(string key)
        {
            return null;           
        }

    }
}
