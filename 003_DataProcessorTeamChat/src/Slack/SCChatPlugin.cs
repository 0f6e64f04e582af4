/*
 * Prepares one source Slack chat for writing as a destination chat. If a mapped destination chat
 * already contains the migrating chat user, that chat is fetched and marked Update. Otherwise a
 * new private chat is built with the chat user, the placeholder and the service account as owners
 * and marked Add. Any existing mapping is also recorded in ReportCenter.SrcToDstIdMapping. The
 * mapped source members are then gathered for the report, and the chat is set as AfterDataObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.Resource;
using Data.Wrapper.TeamChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class SCChatPlugin : DataPlugin
    {
        /// <summary>
        /// The source chat goes to its mapped destination chat when the chat user is in it, otherwise
        /// to a new chat; the mapped source members are listed on it for the report.
        /// </summary>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            // The pattern match both checks the type and binds srcChat for the rest of the method.
            if (pluginContext.IsTerminate || !(pluginContext.OriginalDataObject is SCChat srcChat))
            {
                return;
            }

            var context = pluginContext.ParseObject<TCPluginContext>();
            bool isInDestChat = IsInDestChat(context);
            var destChat = isInDestChat ? GetDestinationChat(srcChat, context) : CreatNewDestChat(context.TCService, srcChat);
            // Null comes back when GetDestinationChat failed, which has already reported the
            // failure and terminated the context.
            if (destChat == null)
            {
                return;
            }
            if (isInDestChat)
            {
                destChat.ActionType = ActionType.Update;
            }

            destChat.OriginalObject = srcChat;
            InitDestinationMembers(srcChat, destChat);
            context.AfterDataObject = destChat;
        }

        private bool IsInDestChat(TCPluginContext context)
        {
            var srcChat = context.OriginalDataObject.ParseObject<SCChat>();
            // This blocks on the async lookup of the chat mapped to the source id.
            var destChat = context.TCService.Cache.GetMappedChatAsync(srcChat.Id).GetAwaiter().GetResult();

            if (destChat != null)
            {
                // The id mapping is recorded whenever a mapped chat exists, even if the chat user
                // turns out not to be a member.
                ReportCenter.SrcToDstIdMapping.AddOrUpdate(srcChat.Id, destChat.Id, (key, oldValue) => oldValue = destChat.Id);
                // The test is a case-insensitive suffix match of each member's UserId against the
                // chat user's id.
                return destChat.Members.Any(x => x.UserId.EndWithIgnoreCase(context.TCService.Cache.ChatUser.Id));
            }

            return false;
        }

        private TCChat CreatNewDestChat(TCService destService, SCChat srcChat)
        {
            var chat = new Chat
            {
                ChatType = ChatType.Private,
                Topic = srcChat.Topic.Replace(':', '_'),
                Members = GetDestMembers(destService)
            };

            if (string.IsNullOrEmpty(chat.Topic))
            {
                chat.Topic = null;
            }

            var destChat = TCChatFactory.CreateChat(chat, destService);
            destChat.OriginalObject = srcChat;
            destChat.ActionType = ActionType.Add;
            logger.Info($"{srcChat}, action: [Add].");
            return destChat;
        }

        private List<TeamUser> GetDestMembers(TCService tcService)
        {
            return new List<TeamUser>
            {
                new TeamUser
                {
                    // Each member is bound through UserGraphEndpoint formatted with that account's
                    // id, and all three get the owner role.
                    UserDatBinding = string.Format(TCConstant.UserGraphEndpoint, tcService.Cache.ChatUser.Id),
                    DisplayName = tcService.Cache.ChatUser.DisplayName,
                    UserPrincipalName = tcService.Cache.ChatUser.User.UserPrincipalName,
                    Roles = new List<string>{ "owner" }
                },

                new TeamUser
                {
                    UserDatBinding = string.Format(TCConstant.UserGraphEndpoint, tcService.Cache.Placeholder.Value.Id),
                    DisplayName = tcService.Cache.Placeholder.Value.DisplayName,
                    UserPrincipalName = tcService.Cache.Placeholder.Value.UserPrincipalName,
                    Roles = new List<string>{ "owner" }
                },

                new TeamUser
                {
                    UserDatBinding = string.Format(TCConstant.UserGraphEndpoint, tcService.Cache.ServiceAccount.Id),
                    DisplayName = tcService.Cache.ServiceAccount.DisplayName,
                    UserPrincipalName = tcService.Cache.ServiceAccount.UserPrincipalName,
                    Roles = new List<string>{ "owner" }
                }
            };
        }

        private void InitDestinationMembers(SCChat srcChat, TCChat destChat)
        {
            try
            {
                var members = destChat.MembersForReport;
                foreach (var user in srcChat.Members)
                {
                    // Source members that fail to map are left out silently. A successful match is
                    // added only if MembersForReport lacks that UserId, which keeps duplicates
                    // out.
                    var destUser = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(srcChat.SCService.SlackChatService, user.Id, user.Profile?.Email);

                    if (destUser.Result == OperationResult.Success
                        && members.Exists(sub => sub.UserId == destUser.DataObject.Id) == false)
                    {
                        members.Add(destUser.DataObject.ConvertToTeamUser());
                    }
                }
            }
            catch (Exception e)
            {
                logger.Warn($"Failed to set destination chat name, Detail:{e}");
            }
        }

        private TCChat GetDestinationChat(SCChat srcChat, TCPluginContext context)
        {
            // This blocks on the task through Result, and the null-conditional yields null when no
            // task is returned.
            var result = context.TCService.Cache.GetMappedDestChatAsync(srcChat.Id)?.Result;
            if (result == null || (result != null && result.Result != OperationResult.Success))
            {
                logger.Info($"Get mapped chat failed {srcChat} will mark as failed.");
                ReportCenter.Instance.RecordFailedReport(
                                new OperationResponse<DataItem>(srcChat, TCErrorCode.TCMissingSAUser));
                // On failure, the chat is reported with TCMissingSAUser, its lock is released and
                // the context is terminated; the method then returns null.
                LockManager.Instance.ReleaseLock(srcChat.Id);
                context.IsTerminate = true;
            }

            // The as-cast also gives null when the returned data is not a TCChat.
            return result?.GetData() as TCChat;
        }
    }
}
