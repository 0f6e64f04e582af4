/*
 * Bot resolver whose Resolve returns null for any key, so callers such as SlackUserUtility must
 * handle a missing bot.
 */
using RalmeNo.GCommon;
using Util.SlackOfflineAPI.Objects;
using RalmeNo.GCommon.Utility;

namespace Data.Processor.TeamChat.Slack
{
    public class CachedBotResolver : IResolver<Bot>
    {
        BotResolver _interalResolver = new BotResolver();

        public Bot Resolve(string key)
        {
            return null;           
        }

    }

}
