/*
 * Turns the sender of a Slack message into a SlackUserInfo for display. GetMessageSender picks ids
 * and nicknames based on the subtype and message type. GetUser then resolves them: first the user
 * id through the service cache, then a bot id through CachedBotResolver, with Slackbot and unknown
 * ids handled as separate cases. The SCService passed to the constructor supplies the user cache
 * for every lookup.
 */
using RalmeNo.GCommon.Utility;
using Data.Wrapper.SlackChat;
using System;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class SlackUserUtility
    {
        private SCService scService;

        public SlackUserUtility(SCService slackService)
        {
            this.scService = slackService;
        }

        /// <summary>
        /// The checks run in order and the first that applies returns. They cover file comments
        /// without a user id, senders with neither a user nor a bot id, then one branch per message
        /// type.
        /// </summary>
        public SlackUserInfo GetMessageSender(MessageBase msgBase)
        {
            if (!string.IsNullOrEmpty(msgBase.Subtype) && msgBase.Subtype.Eq("file_comment") && string.IsNullOrEmpty(msgBase.UserId))
            {
                string messageText = msgBase.Text;
                int beginIndex = messageText.IndexOf("<@");
                int endIndex = messageText.IndexOf("> comment");
                if (beginIndex != -1 && endIndex != -1 && beginIndex < endIndex)
                {
                    // With text "<@U123> commented on file", beginIndex is 0 and endIndex is 6.
                    // That gives atStr "<@U123>", and cutting from index 2 up to the final ">"
                    // leaves "U123".
                    string atStr = messageText.Substring(beginIndex, endIndex - beginIndex + 1);
                    string atUserId = atStr.Substring(2, atStr.LastIndexOf(">") - 2);
                    return this.GetUser(atUserId, null);
                }
            }

            // With no ids at all, only DisplayName is set: the message's UserName, or "Former
            // User" when it is empty.
            if (string.IsNullOrEmpty(msgBase.UserId) && string.IsNullOrEmpty(msgBase.BotId))
            {
                return new SlackUserInfo()
                {
                    DisplayName = string.IsNullOrEmpty(msgBase.UserName) ? "Former User" : msgBase.UserName
                };
            }

            if (msgBase is BotMessage)
            {
                BotMessage m = msgBase as BotMessage;
                // Bot messages never display as bot. The bot profile name, else UserName, is the
                // bot nickname, and UserName is also passed as the user nickname, which takes
                // precedence for DisplayName.
                return GetUser(m.UserId, m.BotId, false, m.BotProfile != null ? m.BotProfile.Name : m.UserName, m.UserName);
            }
            else if (msgBase is NormalMessage)
            {
                NormalMessage m = msgBase as NormalMessage;
                // Uses the message's own DisplayAsBot flag. The nickname is UserName, else the bot
                // profile name, else an empty string.
                return GetUser(m.UserId, m.BotId, m.DisplayAsBot, !string.IsNullOrEmpty(m.UserName)? m.UserName : m.BotProfile?.Name??"");
            }
            else if (msgBase is ThreadBroadcastMessage)
            {
                ThreadBroadcastMessage m = msgBase as ThreadBroadcastMessage;
                // Displays as bot only when both UserName and UserId are empty. No nicknames are
                // passed.
                return GetUser(m.UserId, m.BotId, string.IsNullOrEmpty(m.UserName) && string.IsNullOrEmpty(m.UserId));
            }
            else
            {
                // Other message types resolve by user id alone.
                return GetUser(msgBase.UserId, null);
            }
        }

        /// <summary>
        /// Resolution order: a cached user with a profile whose name is not "slackbot" returns at
        /// once. Otherwise any bot id wins, then Slackbot shown as a bot, then unknown users, then
        /// the remaining known user.
        /// </summary>
        public SlackUserInfo GetUser(string userId, string botId, bool displayAsBot = false, string botNickName = "", string userNickName = "")
        {
            User u = null;
            if (!string.IsNullOrEmpty(userId))
            {
                // Blocks on the asynchronous cache lookup and converts the result into a User.
                AveObjectUtility.TryParseObject(this.scService.Cache.GetSingleUserAsync(userId).GetAwaiter().GetResult(), out u);
            }

            string displayName = string.Empty;
            // Display name fallback chain: DisplayName if it differs from DisplayNameNormalized,
            // else the normalized form, then "First Last", then RealNameNormalized, RealName and
            // Name. For example, an empty display name with first name "Ann" and an empty last
            // name gives "Ann " trimmed to "Ann".
            if (u?.Profile != null)
            {
                if (!u.Profile.DisplayNameNormalized.Equals(u.Profile.DisplayName))
                {
                    displayName = u.Profile.DisplayName;
                }
                else
                {
                    displayName = u.Profile.DisplayNameNormalized;
                }

                if (!string.IsNullOrEmpty(u.Profile.FirstName) || !string.IsNullOrEmpty(u.Profile.LastName))
                {
                    displayName = string.IsNullOrEmpty(displayName) ? u.Profile.FirstName + " " + u.Profile.LastName : displayName;
                    displayName = displayName.TrimEnd(' ');
                }

                displayName = string.IsNullOrEmpty(displayName) ? u.Profile.RealNameNormalized : displayName;
                displayName = string.IsNullOrEmpty(displayName) ? u.RealName : displayName;
                displayName = string.IsNullOrEmpty(displayName) ? u.Name : displayName;

                // A profile named "slackbot" in any letter case does not return here. It falls
                // through to the bot and Slackbot branches.
                if (!displayName.Equals("slackbot", StringComparison.OrdinalIgnoreCase))
                {
                    return new SlackUserInfo()
                    {
                        BotId = u.Profile.BotId,
                        IsBot = u.IsBotV2,
                        DisplayName = displayName,
                        Email = u.Profile?.Email ?? "",
                        RealName = u.Profile.RealNameNormalized,
                        UserId = u.Id
                    };
                }
            }
            else
            {
                // Without a profile the name comes from RealName, else Name. It is null when no
                // user was found.
                displayName = u?.RealName ?? u?.Name;
            }

            // For a known user, the resolved name fills an empty bot nickname, so the branches
            // below can show it.
            if (u != null && string.IsNullOrEmpty(botNickName))
            {
                botNickName = displayName;
            }
            // A bot id always produces a bot entry. DisplayName is the user nickname if set, else
            // the resolved bot's Name, else the bot nickname. RealName skips the user nickname.
            if (!string.IsNullOrEmpty(botId))
            {
                var bot = new CachedBotResolver().Resolve(botId);
                return new SlackUserInfo()
                {
                    BotId = botId,
                    IsBot = true,
                    DisplayName = string.IsNullOrEmpty(userNickName) ? bot == null ? botNickName : bot.Name : userNickName,
                    Email = "",
                    RealName = bot == null ? botNickName : bot.Name,
                    UserId = userId
                };
            }
            else if ("USLACKBOT".Eq(userId))
            {
                // Without displayAsBot, Slackbot falls through to the known or unknown user
                // results below.
                if (displayAsBot)
                {
                    SlackUserInfo slackuser = new SlackUserInfo()
                    {
                        IsBot = true,
                        BotId = botId,
                        DisplayName = botNickName,
                        Email = "",
                        RealName = userId,
                        UserId = userId,
                    };
                    return slackuser;
                }
            }

            // Unknown user: the nickname, or the id when the nickname is empty, fills DisplayName
            // and RealName. UserId and BotId keep the ids.
            if (u == null)
            {
                if (string.IsNullOrEmpty(botNickName))
                {
                    botNickName = userId;
                }
                return new SlackUserInfo()
                {
                    IsBot = false,
                    DisplayName = botNickName,
                    RealName = botNickName,
                    UserId = userId,
                    BotId = botId,
                    Email = "",
                };
            }

            // Known user reached here either without a profile or with a name of "slackbot".
            // RealName prefers RealName over Name, and BotId is an empty string.
            return new SlackUserInfo()
            {
                IsBot = u.IsBotV2,
                DisplayName = displayName,
                RealName = string.IsNullOrEmpty(u.RealName) ? u.Name : u.RealName,
                UserId = u.Id,
                BotId = "",
                Email = u.Profile?.Email ?? ""
            };
        }
    }
}
