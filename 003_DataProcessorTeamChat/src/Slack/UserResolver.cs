/*
 * Answers every user lookup with a newly constructed User, whatever key is passed in.
 */
using RalmeNo.GCommon;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class UserResolver : IResolver<User>
    {
        AveLogger _logger = AveLogger.GetInstance(typeof(UserResolver));

        public User Resolve(string key)
        {
            return new User();
        }
    }
}
