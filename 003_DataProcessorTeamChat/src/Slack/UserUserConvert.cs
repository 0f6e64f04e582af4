/*
 * Maps a Slack user to a Graph user, taking the profile display name, or the real name when that
 * is empty, plus the profile email. A null Profile gives null fields, and a null source throws.
 */
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class UserUserConvert : IConvert<Util.SlackOfflineAPI.Objects.User, Util.Graph.User>
    {
        public Util.Graph.User Convert(Util.SlackOfflineAPI.Objects.User source)
        {
            return new Util.Graph.User()
            {
                DisplayName = string.IsNullOrEmpty(source.Profile?.DisplayName) ? source.Profile?.RealName : source.Profile?.DisplayName,
                Mail = source.Profile?.Email
            };
        }
    }
}
