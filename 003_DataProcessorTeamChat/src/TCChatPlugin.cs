namespace Data.Processor.TeamChat
{
    using RalmeNo.GCommon.Utility;
    using Data.Processor.Message;
    using Data.Processor.Plugin;
    using Data.Wrapper;
    using Data.Wrapper.Resource;
    using Data.Wrapper.Teams;
    using Data.Wrapper.TeamChat;
    using static Data.Wrapper.Teams.CommonCache;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Util.ChatUtil;
    using Util.Graph;
    using static Data.Wrapper.HttpHelper;

    /// <summary>
    /// Plugins to implement the data processing functions.
    /// </summary>
    public partial class TCChatPlugin : DataPlugin
    {
        #region
        /// <summary>
        /// Perform additional operations after reading method.
        /// </summary>
        /// <param name="pluginContext"> The plugin context with parameter. </param>
        public override void AfterRead(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext.OriginalDataObject is TCChat))
            {
                return;
            }

            if (TCService.TopLevelFailed)
            {
                return;
            }

            TCPluginContext context = pluginContext.ParseObject<TCPluginContext>();
            TCChat srcChat = context.OriginalDataObject as TCChat;
            logger.Debug($"Start to process AfterRead for chat:{srcChat}");

            // External members are cached before the filter check, so filtered chats still record
            // their external users.
            srcChat.Members.ForEach(member => 
            {
                if (new TCMember(member, context.TCService, srcChat).IsExternalUser)
                {
                    TCUserMappingHandler.Instance.AddExternalUserCache(member);
                }
            });

            if (this.IsFilteredOut(context))
            {
                logger.Warn($"{context.OriginalDataObject} is filtered out.");
                // Setting IsTerminate stops further processing of this chat.
                pluginContext.IsTerminate = true;
                return;
            }
        }

        /// <summary>
        /// Hands the destination chat to the writer: the mapped chat the chat user is in is reused,
        /// any other chat is created with the mapped members.
        /// </summary>
        /// <param name="pluginContext"> The plugin context with parameter. </param>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate || !(pluginContext.OriginalDataObject is TCChat) || TCService.TopLevelFailed)
            {
                return;
            }

            TCPluginContext context = pluginContext.ParseObject<TCPluginContext>();
            TCChat srcChat = context.OriginalDataObject as TCChat;
            TCChat destChat;
            if (this.IsInDestChat(context))
            {
                destChat = this.GetDestinationChat(srcChat, context);
                if (destChat == null)
                {
                    return;
                }
                destChat.ActionType = ActionType.Update;
            }
            else
            {
                destChat = TCChatFactory.CreateChat(new Chat { ChatType = srcChat.Chat.ChatType, Topic = srcChat.Chat.Topic.IsNullOrEmpty() ? null : srcChat.Chat.Topic }, context.TCService);
                this.InitDestinationMembers(srcChat, destChat, this.IsMigrateExternalUser(context));
                destChat.Members = destChat.MembersForReport;
                destChat.ActionType = ActionType.Add;
            }

            destChat.OriginalObject = srcChat;
            logger.Info($"{srcChat}, action: [{destChat.ActionType}].");
            context.AfterDataObject = destChat;
        }

        /// <summary>
        /// The same chat filters as the HTML pages: chats of unknown type, chats the user left and
        /// app chats are skipped.
        /// </summary>
        private bool IsFilteredOut(TCPluginContext context)
        {
            TCChat chat = context.OriginalDataObject.ParseObject<TCChat>();
            if (chat.Chat.ChatType == null || chat.Chat.ChatType == ChatType.UnknownFutureValue)
            {
                ReportCenter.Instance.RecordSkipReport(chat, null, Resources.TC_UnknownFutureValueChatFilteredOut, nameof(Resources.TC_UnknownFutureValueChatFilteredOut));
                return true;
            }

            if (chat.IsLeaved)
            {
                ReportCenter.Instance.RecordSkipReport(chat, null, Resources.TC_LeaveChatFilteredOut, nameof(Resources.TC_LeaveChatFilteredOut));
                return true;
            }

            var (result, failResult) = chat.IsChatWithApp();
            if (result == true)
            {
                if (failResult != null)
                {
                    ReportCenter.Instance.RecordFailedReport(chat, null, failResult.Comment, failResult.CommentKey, null, failResult.Code);
                }
                else
                {
                    ReportCenter.Instance.RecordSkipReport(chat, null, Resources.TC_AppChatFilteredOut, nameof(Resources.TC_AppChatFilteredOut));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if chat is already created at destination tenant.
        /// </summary>
        /// <param name="context"> The plugin context with parameter. </param>
        /// <returns> is In Destination Chat. </returns>
        private bool IsInDestChat(TCPluginContext context)
        {
            TCChat srcChat = context.OriginalDataObject.ParseObject<TCChat>();
            TCChat destChat = context.TCService.Cache.GetMappedChatAsync(srcChat.Id).GetAwaiter().GetResult();
            // True only when the mapped destination chat exists and has a member whose id ends
            // with the chat user's id, ignoring case.
            return destChat != null && destChat.Members.Any(x => x.UserId.EndWithIgnoreCase(context.TCService.Cache.ChatUser.Id));
        }

        /// <summary>
        /// Check if chat is already created at destination tenant and get destination chat.
        /// </summary>
        /// <param name="srcChat"> Source chat. </param>
        /// <param name="context"> The plugin context with parameter. </param>
        /// <returns> Chat at destination tenant. </returns>
        private TCChat GetDestinationChat(TCChat srcChat, TCPluginContext context)
        {
            // This blocks on the async lookup. A null task leaves chatResult null and is handled
            // as a failure.
            var chatResult = context.TCService.Cache.GetMappedDestChatAsync(srcChat.Id)?.Result;
            if (chatResult == null || chatResult?.Result != OperationResult.Success)
            {
                logger.Info($"Get the mapped chat failed {srcChat} will mark as failed.");
                // On failure the chat is reported with TCMissingSAUser, its lock is released and
                // processing is terminated. Callers get null back.
                ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(srcChat, TCErrorCode.TCMissingSAUser));
                TMSingleBase<LockManager>.Instance.ReleaseLock(srcChat.Id);
                context.IsTerminate = true;
                return null;
            }
            return chatResult.GetData() as TCChat;
        }

        private bool IsMigrateExternalUser(TCPluginContext context)
        {
            bool isMigrateExternalUser = false;
            // This stays false unless the descriptor parses and external chat members are enabled.
            if (context.TCService.ServiceDescriptor.TryParseObject<TCServiceDescriptor>(out var serviceDescriptor)
                && serviceDescriptor.IsMigrateExternalChatMember)
            {
                isMigrateExternalUser = true;
            }

            return isMigrateExternalUser;
        }

        /// <summary>
        /// Init members for destination chat.
        /// </summary>
        /// <param name="srcChat"> Source chat. </param>
        /// <param name="destChat"> Destination chat. </param>
        /// <param name="includeGuest"> Whether include guest user. </param>
        private void InitDestinationMembers(TCChat srcChat, TCChat destChat, bool includeGuest)
        {
            try
            {
                var destMembers = destChat.MembersForReport;
                foreach (var srcMember in srcChat.Members)
                {
                    // A member whose tenant differs from the chat user's tenant counts as external
                    // and is skipped unless guests are included.
                    if (!includeGuest && !srcMember.TenantId.EqualsIgnoreCaseChat(srcChat.ChatUser.TenantId))
                    {
                        logger.Debug("Skip external user for display name:" + srcMember.Email);
                        continue;
                    }
                    // Internal members go through the user mapping. External members are resolved
                    // by user id and email.
                    var destUser = srcMember.TenantId.EqualsIgnoreCaseChat(srcChat.ChatUser.TenantId) ? TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(srcMember.UserId, false) :
                        TCUserMappingHandler.Instance.GetTargetMappingUserForExternalUser<TCErrorCode>(srcMember.UserId, srcMember.Email);

                    // Failed mappings are dropped. Duplicates are avoided by an exact match on the
                    // destination user id.
                    if (destUser.Result == OperationResult.Success && !destMembers.Exists(sub => sub.UserId == destUser.DataObject.Id))
                    {
                        destMembers.Add(destUser.DataObject.ConvertToTeamUser());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. Members added before it stay in the list.
                logger.Warn($"Failed to set destination chat name, Detail:{ex}");
            }
        }
        #endregion
    }
}
