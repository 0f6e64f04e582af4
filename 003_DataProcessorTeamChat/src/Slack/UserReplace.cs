/*
 * Replaces Slack user mentions in message text with display names. One instance is cached per
 * service. With a user id, that user's mention becomes an "<at>" tag. Without one, every "<U...>"
 * reference found in the text becomes a colored span. Names come from the team user mapping.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Data.Wrapper.SlackChat;
using Util.Graph;
using Data.Wrapper;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat.Slack
{
    public class UserReplace
    {
        static readonly object locker = new object();
        static UserReplace uniqueInstance;
        SCService _scService;
        private UserReplace(SCService slackService)
        {
            _scService = slackService;
        }

        public static UserReplace GetInstance(SCService slackService)
        {
            lock (locker)
            {
                // The cached instance is replaced whenever a different service is passed, so it
                // always holds the last service requested.
                if (uniqueInstance == null || uniqueInstance._scService != slackService)
                {
                    uniqueInstance = new UserReplace(slackService);
                }
            }
            return uniqueInstance;
        }
        public string ReplaceUserName(string userId, string text)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                var userInfo = new SlackUserUtility(_scService).GetUser(userId, string.Empty, false, string.Empty, string.Empty);
                User user = new User()
                {
                    DisplayName = userInfo?.DisplayName ?? userInfo?.RealName
                };
                // Only the mapped team user supplies the name in this branch. When the mapping
                // fails, the mention falls back to the raw user id.
                OperationResponse<User> teamUser = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(_scService.SlackChatService, userId, string.Empty);
                string displayeName = string.Empty;
                if (teamUser.Result != OperationResult.Failed)
                {
                    User tempUser = teamUser.DataObject;
                    displayeName = tempUser?.DisplayName;

                    if (tempUser.IsGuestUser())
                    {
                        // Guest users get " (Guest)" added to the name before it is HTML-encoded.
                        displayeName += " (Guest)";
                    }
                }
                // Worked example: user id "U1" mapped to "Ann" gives "<at id=\"U1\">Ann</at>".
                var mentionRedpCard = string.IsNullOrEmpty(displayeName) ? "<at id=\"" + userId + "\">" + userId + "</at>" : "<at id=\"" + userId + "\">" + WebUtility.HtmlEncode(displayeName) + "</at>";
                // Replacement forms are tried in order "<@id>", then "<id>", then a bare "@id".
                // Only the first form found is replaced, and a null text returns null.
                if (text?.Contains("<@" + userId + ">") == true)
                {
                    return text?.Replace("<@" + userId + ">", mentionRedpCard);
                }
                if (text?.Contains("<" + userId + ">") == true)
                {
                    return text?.Replace("<" + userId + ">", mentionRedpCard);
                }
                else
                {
                    return text?.Replace("@" + userId, mentionRedpCard);
                }
            }
            else
            {
                string result = text;
                List<string> userList = new List<string>();
                // The capture leaves out the leading 'U', so it is added back below. The match
                // ignores case, and "<@U...>" mentions do not match because '@' follows '<'. The
                // same id found twice is looked up and replaced twice.
                Regex userRegex = new Regex("<U(?<UserId>.*?)>", RegexOptions.IgnoreCase);
                foreach (Match match in userRegex.Matches(text))
                {
                    userList.Add("U" + match.Groups["UserId"].Value);
                }

                if (userList.Count > 0)
                {
                    foreach (var user in userList)
                    {
                        var userInfo = new SlackUserUtility(_scService).GetUser(user, string.Empty, false, string.Empty, string.Empty);
                        User userTemp = new User()
                        {
                            DisplayName = userInfo?.DisplayName ?? userInfo?.RealName
                        };
                        User U = userTemp;
                        OperationResponse<User> teamUser = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(_scService.SlackChatService, user, string.Empty);
                        if (teamUser.Result != OperationResult.Failed)
                        {
                            // When the mapping succeeds its user replaces the Slack profile name.
                            // When it fails, this branch keeps the Slack display name, or the real
                            // name if no display name is set.
                            U = teamUser.DataObject;
                        }
                        // Worked example: "U1" resolving to "Ann" becomes a colored span
                        // containing "Ann". An empty name shows the id "U1" instead.
                        string mentionUser = string.IsNullOrEmpty(U?.DisplayName) ? "<span style=color:#6264a7;>" + user + "</span>" : "<span style=color:#6264a7;>" + WebUtility.HtmlEncode(U.DisplayName) + "</span>";
                        if (result?.Contains("<@" + user + ">") == true)
                        {
                            result = result.Replace("<@" + user + ">", mentionUser);
                        }
                        else if (result?.Contains("<" + user + ">") == true)
                        {
                            result = result.Replace("<" + user + ">", mentionUser);
                        }
                        else
                        {
                            result = result?.Replace("@" + user, mentionUser);
                        }
                    }
                }


                return result;
            }
        }
    }
}
