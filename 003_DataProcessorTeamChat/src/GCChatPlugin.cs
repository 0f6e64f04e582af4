/*
 * Maps a Google Chat space, during the write step, to a destination group chat. BeforeWrite looks
 * up the chat already mapped to the space through the destination service cache. A failed lookup
 * records a failure report, releases the space's lock and terminates the context. A found chat is
 * marked for update, and a missing one is built as a new group chat marked for add. In both cases,
 * source members whose user mapping succeeds are merged into the chat's report member list, and
 * the chat becomes the context's after-object for the writer.
 */
using System;
using System.Collections.Generic;
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Processor.TeamChat.GoogleChat;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public class GCChatPlugin : DataPlugin
    {
        /// <summary>
        /// A source space is written as its mapped destination chat, or as a new group chat when no
        /// mapping exists yet. A failed mapping lookup has already terminated the context.
        /// </summary>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            // Only a live TC context whose original object is a space is handled; anything else
            // passes through unchanged.
            if (pluginContext.IsTerminate || !(pluginContext is TCPluginContext context) || !(context.OriginalDataObject is GCSpace srcSpace))
            {
                return;
            }

            var destChat = GetDestinationChat(srcSpace, context);
            // GetDestinationChat sets IsTerminate and returns null when the lookup fails, so this
            // check must come before the null test below. Otherwise a failed lookup would be taken
            // as "no mapping yet" and a new chat would be created.
            if (context.IsTerminate)
            {
                return;
            }

            if (destChat == null)
            {
                destChat = CreatNewDestChat(context.TCService, srcSpace);
            }
            else
            {
                destChat.OriginalObject = srcSpace;
                destChat.ActionType     = ActionType.Update;
                logger.Info($"{srcSpace}, action: [Update].");
            }
            // This runs for both new and updated chats, so source members are merged into the
            // chat's member list in either case.
            InitDestinationMembers(srcSpace, destChat);
            context.AfterDataObject = destChat;
        }

        private TCChat CreatNewDestChat(TCService destService, GCSpace srcSpace)
        {
            // The new chat starts with three owners from the service cache: the chat user, the
            // placeholder user and the service account.
            var newChat = new Util.Graph.Chat
            {
                ChatType = ChatType.Group,
                Members = this.GetDestMembers(destService)
            };
            if (srcSpace.EscapedTitle.IsNotNullOrEmpty())
            {
                newChat.Topic = srcSpace.EscapedTitle;
            }

            // An empty or unset topic is set to null, so a space without a title gives a chat with
            // no topic rather than an empty string.
            if (newChat.Topic.IsNullOrEmpty())
            {
                newChat.Topic = null;
            }

            var chat               = TCChatFactory.CreateChat(newChat, destService);
            chat.OriginalObject = srcSpace;
            chat.ActionType     = ActionType.Add;
            logger.Info($"{srcSpace}, action: [Add].");
            return chat;
        }

        private List<TeamUser> GetDestMembers(TCService tcService)
        {
            var members = new List<TeamUser>
            {
                new TeamUser
                {
                    // Each member is bound by formatting its user id into the Graph user endpoint,
                    // and all three get the owner role.
                    UserDatBinding =
                        string.Format(TCConstant.UserGraphEndpoint, tcService.Cache.ChatUser.Id),
                    DisplayName       = tcService.Cache.ChatUser.DisplayName,
                    UserPrincipalName = tcService.Cache.ChatUser.User.UserPrincipalName,
                    Roles             = new List<string> { "owner" }
                },
                new TeamUser
                {
                    UserDatBinding =
                        string.Format(TCConstant.UserGraphEndpoint, tcService.Cache.Placeholder.Value.Id),
                    DisplayName       = tcService.Cache.Placeholder.Value.DisplayName,
                    UserPrincipalName = tcService.Cache.Placeholder.Value.UserPrincipalName,
                    Roles             = new List<string> { "owner" }
                },
                new TeamUser
                {
                    UserDatBinding = string.Format(TCConstant.UserGraphEndpoint, tcService.Cache.ServiceAccount.Id),
                    DisplayName       = tcService.Cache.ServiceAccount.DisplayName,
                    UserPrincipalName = tcService.Cache.ServiceAccount.UserPrincipalName,
                    Roles             = new List<string> { "owner" }
                }
            };

            return members;
        }

        private void InitDestinationMembers(GCSpace srcSpace, TCChat destChat)
        {
            try
            {
                var graphMembers = destChat.MembersForReport;
                // A source member is added only when its mapping lookup succeeds and no member
                // with the same destination user id is already listed, so a user is not added
                // twice.
                foreach (var chatMember in srcSpace.Members)
                {
                    var destUser =
                        UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<GCErrorCode>(chatMember.Id, false);
                    if (destUser.Result == OperationResult.Success &&
                        !graphMembers.Exists(sub => sub.UserId == destUser.DataObject.Id))
                    {
                        graphMembers.Add(destUser.DataObject.ConvertToTeamUser());
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops the merge at that point and keeps the members added so far.
                // It is only logged as a warning, and the chat is still written.
                logger.Warn($"Failed to set destination chat name, Detail:{e}");
            }
        }

        private TCChat GetDestinationChat(GCSpace srcChat, TCPluginContext context)
        {
            // Blocks on the async lookup through Result. A null task or null response counts as a
            // failure, the same as a non-success result.
            var destChatResponse      = context.TCService.Cache.GetMappedDestChatAsync(srcChat.Id)?.Result;
            if (destChatResponse == null || destChatResponse.Result != OperationResult.Success)
            {
                logger.Info($"Get mapped chat failed {srcChat} will mark as failed.");
                // The failure is recorded against the space, and the space's lock is released
                // before terminating so the space is not left held.
                ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(srcChat,
                                                                                         TCErrorCode.TCMissingSAUser), null);
                TMSingleBase<LockManager>.Instance.ReleaseLock(srcChat.Id);
                context.IsTerminate = true;
                return null;
            }

            // A successful response that carries no TCChat gives null, which BeforeWrite takes to
            // mean no mapping exists yet.
            var destChat = destChatResponse.GetData() as TCChat;
            return destChat;
        }
    }
}
