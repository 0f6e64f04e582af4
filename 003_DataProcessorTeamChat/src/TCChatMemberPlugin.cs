/*
 * Turns a batch of source chat members into destination members before they are written.
 * BeforeWrite finds each member's destination chat in the chat mapping cache, drops external users
 * unless the service allows them, and asks ReCalculateVisibleHistoryStartDateTime for a start time
 * before mapping the user. Members that get no start time go into the service's ChatMembersCache,
 * keyed by parent chat id, and are left out of the output. That start time is read from message
 * mappings of the same chat, so those mappings must be recorded before members are processed.
 */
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
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Util.ChatUtil;
    using Util.Graph;
    using static Data.Wrapper.HttpHelper;

    /// <summary>
    /// The class to implement the data plugin functions.
    /// </summary>
    public class TCChatMemberPlugin : DataPlugin
    {
        #region
        /// <summary>
        /// Swaps each source member for its mapped destination member with its visible history
        /// start. Every member but the chat user is held until the chat's messages are complete,
        /// so that the chat's messages and tabs rewrite links into the members' OneDrives.
        /// </summary>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            // Only member-level work in a TCPluginContext is handled; otherwise AfterDataObject is
            // left untouched.
            if (pluginContext.IsTerminate || TCService.TopLevelFailed || !(pluginContext is TCPluginContext context) || context.TCDataType != TCObjectLevel.Member)
            {
                return;
            }

            var tcService = context.TCService;
            var isMigrateExternalUser = tcService.TCServiceDescriptor.IsMigrateExternalChatMember;
            var destMembers = new List<TCMember>();
            foreach (var srcMember in context.OriginalDataObject.ParseObject<IEnumerable<DataItem>>().OfType<TCMember>())
            {
                // A missing destination chat marks the plugin as terminated, but the loop still
                // runs, so members of chats that are mapped still reach the output.
                if (!TCMappingCache.Instance.DstChatMapping.TryGetValue(srcMember.ParentUniqueId, out TCChat destChat))
                {
                    logger.Error($"user's {srcMember} parent chat is failed to be migrated, Terminate current plugin.");
                    pluginContext.IsTerminate = true;
                    continue;
                }

                // An empty TeamUser placeholder serves only as the destination side of skip and
                // failure reports.
                var failedMember = new TCMember(new TeamUser(), tcService, destChat) { OriginalObject = srcMember };
                if (srcMember.IsExternalUser && !isMigrateExternalUser)
                {
                    ReportCenter.Instance.RecordSkipReport(srcMember, failedMember, Resources.TC_ChatMemberFilteredOut, nameof(Resources.TC_ChatMemberFilteredOut));
                    continue;
                }

                try
                {
                    // Members other than the chat user in a partially migrated chat get null here
                    // without calculation, which defers them below.
                    var visibleHistoryStartDateTime = !srcMember.IsChatUser && srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.Partial
                        ? null : this.ReCalculateVisibleHistoryStartDateTime(context, srcMember);
                    if (visibleHistoryStartDateTime == null)
                    {
                        // The per-chat list is created on first use; deferred members never enter
                        // destMembers.
                        tcService.ChatMembersCache.GetOrAdd(srcMember.ParentUniqueId, key => new List<DataItem>()).Add(srcMember);
                        continue;
                    }

                    // External users are looked up by id and email, all others by id alone.
                    var destUser = srcMember.IsExternalUser ? TCUserMappingHandler.Instance.GetTargetMappingUserForExternalUser<TCErrorCode>(srcMember.Id, srcMember.Member.Email)
                        : TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(srcMember.Id, false);
                    if (destUser.Result != OperationResult.Success)
                    {
                        logger.Error($"Failed to find the mapped user for user:{srcMember}");
                        ReportCenter.Instance.RecordFailedReport(new OperationResponse<TCMember>(failedMember, destUser.Error));
                        continue;
                    }

                    var destMember = new TCMember(new TeamUser
                    {
                        UserId = destUser.DataObject.Id,
                        DisplayName = destUser.DataObject.DisplayName,
                        Email = destUser.DataObject.Mail,
                        TenantId = tcService.Cache.TenantId,
                        Roles = srcMember.Member.Roles,
                        VisibleHistoryStartDateTime = visibleHistoryStartDateTime
                    }, tcService, destChat, destUser.DataObject.UserPrincipalName);
                    destMember.OriginalObject = srcMember;
                    // Update when the destination chat already lists the mapped user id
                    // (case-insensitive), otherwise Add.
                    destMember.ActionType = destChat.Members.Any(sub => sub.UserId.EqualsIgnoreCase(destUser.DataObject.Id)) ? ActionType.Update : ActionType.Add;
                    logger.Info($"{destMember}, action:[{destMember.ActionType}].");
                    destMembers.Add(destMember);
                }
                catch (Exception e)
                {
                    logger.Error($"An error occurred while migrating chat member:{srcMember}, Detail:{e}");
                    ReportCenter.Instance.RecordFailedReport(e.GetOperationResponse<DataItem, TCErrorCode>(srcMember));
                }
            }

            // Set even when every member was skipped, failed or deferred, leaving an empty list.
            context.AfterDataObject = destMembers;
        }

        /// <summary>
        /// Recalculate the start date time for the member VisibleHistoryStartDateTime.
        /// </summary>
        private string ReCalculateVisibleHistoryStartDateTime(TCPluginContext context, TCMember srcMember)
        {
            TCReportCenter reportCenter = context.TCService.ReportCenter.ParseObject<TCReportCenter>();
            if (srcMember.IsChatUser)
            {
                logger.Info($"Current user can view the whole history: Member:{srcMember}");
                return TCConstant.VisibleHistoryStartDateTimeMinTime;
            }

            if (ChatMappingDBCache.TryGetValue(srcMember.Parent.Id, out var chatInfo))
            {
                // This is a text comparison of the stored chat creation value with the member's
                // start ticks; tick strings of equal length sort like their numbers, and a later
                // chat creation means the member sees everything.
                if (string.Compare(chatInfo.SrcChatCreateTime, srcMember.VisibleHistoryStartDateTime.Ticks.ToString()) > 0)
                {
                    logger.Info($"Current user can view the whole history: Member:{srcMember}");
                    return TCConstant.VisibleHistoryStartDateTimeMinTime;
                }
            }

            logger.Info($"Start get message mapping for Member:{srcMember} VisibleHistory time:  {srcMember.VisibleHistoryStartDateTime}");
            // The mappings are ordered by the source creation time string, so the First and Last
            // searches below act as time searches.
            var messageMappings = TMSingleBase<TCMessageCache>.Instance.ChatMessageMappingDBCache
                .Where(x => x.SrcChatId.EqualsIgnoreCase(srcMember.Parent.Id)).OrderBy(sub => sub.SrcCreatedDateTime).ToList();

            logger.Info($"Get {messageMappings.Count} message mappings for chat: {srcMember.Parent.Id}.");
            // The round-trip "o" strings are compared as text to find the first migrated message
            // after the member's visible start.
            var postedMessageOrder = messageMappings.FirstOrDefault(sub => string.Compare(sub.SrcCreatedDateTime, srcMember.VisibleHistoryStartDateTime.ToString("o")) > 0);
            if (postedMessageOrder != null)
            {
                var existMessage = messageMappings.LastOrDefault(sub => string.Compare(sub.SrcCreatedDateTime, srcMember.VisibleHistoryStartDateTime.ToString("o")) <= 0);
                // Example: mappings A (dest X), B (dest X) and C (dest Y), with the start falling
                // between A and B; B is found first, A is the last at or before the start and
                // shares X, so the search moves on to C, and C's destination time is returned.
                if (existMessage != null && existMessage.DestId.EqualsIgnoreCase(postedMessageOrder.DestId))
                {
                    postedMessageOrder = messageMappings.FirstOrDefault(sub => string.Compare(sub.SrcCreatedDateTime, srcMember.VisibleHistoryStartDateTime.ToString("o")) > 0 &&
                    !sub.DestId.EqualsIgnoreCase(postedMessageOrder.DestId));
                }
            }

            if (postedMessageOrder == null)
            {
                // A finished chat (Completed or NoMessages) with no mappings at all is judged by
                // its latest edit or post time.
                if (srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.Completed
                    || srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.NoMessages)
                {
                    if (!messageMappings.Any())
                    {
                        DateTime chatTime = srcMember.Parent.ChatLastEditTime > srcMember.Parent.ChatLastPostTime ? srcMember.Parent.ChatLastEditTime : srcMember.Parent.ChatLastPostTime;
                        logger.Warn($"There is no message mapping here, so we will use migrate message time.{chatTime.ToString("o")}");
                        // A start at or before that chat time yields the current time; a later
                        // start falls through and gets null below because there are no mappings.
                        if (srcMember.VisibleHistoryStartDateTime <= chatTime)
                        {
                            return DateTime.UtcNow.ToString("o");
                        }
                    }
                }

                // Null makes BeforeWrite defer the member until the chat's messages are complete.
                if (srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.Partial
                    || !messageMappings.Any())
                {
                    logger.Warn($"Current user's conversation history is not migrated yet, user's VisibleHistory time: {srcMember.VisibleHistoryStartDateTime}, Member:{srcMember}");
                    return null;
                }

                // All mapped messages predate the visible start, so only messages posted from now
                // on are shown.
                return DateTime.UtcNow.ToString("o");
            }

            // Returns the destination creation time of the chosen message, already in the
            // mapping's own string form.
            return postedMessageOrder.DstCreateDateTime;
        }
        #endregion
    }
}
