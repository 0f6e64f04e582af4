/*
 * Answers every channel lookup with a newly constructed Conversation. The key passed in is never
 * read.
 */
using RalmeNo.GCommon;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class ChannelResolver : IResolver<Conversation>
    {
        AveLogger _logger = AveLogger.GetInstance(typeof(ChannelResolver));

        public Conversation Resolve(string key)
        {
            return new Conversation();
        }
    }
}
