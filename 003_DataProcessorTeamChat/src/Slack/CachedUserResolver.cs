/*
 * Resolves Slack users. The string overload returns null for any key. The message overload looks
 * up the sender id through it and, for a NormalMessage sent as USLACKBOT with attached files,
 * renames the found user from the files' Username values.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using System.IO;
using System.Xml.Serialization;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class CachedUserResolver : IResolver<User>
    {
        UserResolver _interalResolver = new UserResolver();

        public User Resolve(string key)
        {
            return null;           
        }

        /// <summary>
        /// Nothing changes unless a user came back from Resolve(string) and the message is a
        /// NormalMessage, so the result may be null.
        /// </summary>
        public User Resolve(MessageBase msg)
        {
            string userId = msg.UserId;
            User user = this.Resolve(userId);
            if (user != null && msg is NormalMessage)
            {
                NormalMessage normalMessage = msg as NormalMessage;
                if (normalMessage.UserId == "USLACKBOT")
                {
                    if (normalMessage.Files?.Count > 0)
                    {
                        // Every file with a non-empty Username overwrites the names, so the last
                        // one wins. For example, files named "a" then "b" leave RealName, Name and
                        // DisplayName as "b".
                        foreach (Util.SlackOfflineAPI.Objects.File fileInfo in normalMessage.Files)
                        {
                            if (!string.IsNullOrEmpty(fileInfo.Username))
                            {
                                user.RealName = fileInfo.Username;
                                user.Name = fileInfo.Username;
                                user.Profile.DisplayName = fileInfo.Username;
                            }
                        }
                    }
                }
            }
            return user;
        }
    }
}
