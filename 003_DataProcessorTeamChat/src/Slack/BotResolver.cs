/*
 * Answers every bot lookup with a newly constructed Bot, whatever key is passed in.
 */
using RalmeNo.GCommon;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class BotResolver : IResolver<Bot>
    {
        AveLogger _logger = AveLogger.GetInstance(typeof(BotResolver));

        public Bot Resolve(string key)
        {
            return new Bot();
        }

    }
}
