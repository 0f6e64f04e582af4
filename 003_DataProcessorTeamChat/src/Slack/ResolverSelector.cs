/*
 * Factory that hands out the cached resolvers for users, bots, channels and user groups. It
 * creates a new instance on each call, so callers share no resolver state.
 */
using RalmeNo.GCommon;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public static class ResolverSelector
    {
        public static IResolver<User> SelectUserResolver()
        {
            return new CachedUserResolver();          
        }

        public static IResolver<Bot> SelectBotResolver()
        {          
            return new CachedBotResolver();
        }

        public static IResolver<Conversation> SelectChannelResolver()
        {
            return new CachedChannelResolver();
        }

        public static IResolver<Usergroup> SelectUserGroupResolver()
        {
            return new CachedUsergroupsResolver();
        }
    }
}
