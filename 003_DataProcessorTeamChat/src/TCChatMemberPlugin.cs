namespace Data.Processor.TeamChat
{
    using RalmeNo.GCommon.Utility;
    using Data.Processor.Message;
    using Data.Wrapper;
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
    /// The class to implement the data plugin functions.
    /// </summary>
    public class TCChatMemberPlugin : DataPlugin
    {
        #region
        /// <summary>
        /// Recalculate the start date time for the member VisibleHistoryStartDateTime.
        /// </summary>
        private string ReCalculateVisibleHistoryStartDateTime(TCPluginContext context, TCMember srcMember)
        {
            TCReportCenter reportCenter = context.TCService.ReportCenter.ParseObject<TCReportCenter>();
            // The chat user is the account that runs the migration, so it may always see the whole
            // history.
            if (srcMember.IsChatUser)
            {
                logger.Info($"Current user can view the whole history: Member:{srcMember}");
                return TCConstant.VisibleHistoryStartDateTimeMinTime;
            }

            // When the chat's recorded creation time sorts after the member's visible-history
            // start, the member is given the whole history.
            if (ChatMappingDBCache.TryGetValue(srcMember.Parent.Id, out var chatInfo))
            {
                if (string.Compare(chatInfo.SrcChatCreateTime, srcMember.VisibleHistoryStartDateTime.Ticks.ToString()) > 0)
                {
                    logger.Info($"Current user can view the whole history: Member:{srcMember}");
                    return TCConstant.VisibleHistoryStartDateTimeMinTime;
                }
            }

            logger.Info($"Start get message mapping for Member:{srcMember} VisibleHistory time:  {srcMember.VisibleHistoryStartDateTime}");
            // Mappings are sorted by source creation time so that First finds the earliest message
            // after the start and Last finds the latest one at or before it.
            var messageMappings = TMSingleBase<TCMessageCache>.Instance.ChatMessageMappingDBCache
                .Where(x => x.SrcChatId.EqualsIgnoreCase(srcMember.Parent.Id)).OrderBy(sub => sub.SrcCreatedDateTime).ToList();

            logger.Info($"Get {messageMappings.Count} message mappings for chat: {srcMember.Parent.Id}.");
            // Source times are compared as strings against the start in round-trip "o" format.
            var postedMessageOrder = messageMappings.FirstOrDefault(sub => string.Compare(sub.SrcCreatedDateTime, srcMember.VisibleHistoryStartDateTime.ToString("o")) > 0);
            if (postedMessageOrder != null)
            {
                // If the messages on either side of the start map to the same destination message,
                // that message already holds earlier history, so the first later message with
                // another destination id is taken.
                var existMessage = messageMappings.LastOrDefault(sub => string.Compare(sub.SrcCreatedDateTime, srcMember.VisibleHistoryStartDateTime.ToString("o")) <= 0);
                if (existMessage != null && existMessage.DestId.EqualsIgnoreCase(postedMessageOrder.DestId))
                {
                    postedMessageOrder = messageMappings.FirstOrDefault(sub => string.Compare(sub.SrcCreatedDateTime, srcMember.VisibleHistoryStartDateTime.ToString("o")) > 0 &&
                    !sub.DestId.EqualsIgnoreCase(postedMessageOrder.DestId));
                }
            }

            if (postedMessageOrder == null)
            {
                if (srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.Completed
                    || srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.NoMessages)
                {
                    if (!messageMappings.Any())
                    {
                        DateTime chatTime = srcMember.Parent.ChatLastEditTime > srcMember.Parent.ChatLastPostTime ? srcMember.Parent.ChatLastEditTime : srcMember.Parent.ChatLastPostTime;
                        logger.Warn($"There is no message mapping here, so we will use migrate message time.{chatTime.ToString("o")}");
                        // For a finished chat without mappings, a start no later than the latest
                        // post or edit makes the history visible from now.
                        if (srcMember.VisibleHistoryStartDateTime <= chatTime)
                        {
                            return DateTime.UtcNow.ToString("o");
                        }
                    }
                }

                // With partial messages or no mappings, null signals that the history is not
                // migrated yet.
                if (srcMember.Parent.MessagesCompleteStatus == MessagesCompleteType.Partial
                    || !messageMappings.Any())
                {
                    logger.Warn($"Current user's conversation history is not migrated yet, user's VisibleHistory time: {srcMember.VisibleHistoryStartDateTime}, Member:{srcMember}");
                    return null;
                }

                // Every mapped message is at or before the start, so visibility begins now.
                return DateTime.UtcNow.ToString("o");
            }

            // The destination creation time of the first message after the start.
            return postedMessageOrder.DstCreateDateTime;
        }
        #endregion
    }
}
