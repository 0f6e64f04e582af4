/*
 * Converts a batch of chat messages before it is written. Work is done only when the context is a
 * TCPluginContext, its level reads as ChatMsgs and its OriginalDataObject is a sequence of
 * DataItem. In that case a mapper built from the chat service and the parent chat maps the batch,
 * and the mapped result becomes AfterDataObject. If mapping throws, the failure is recorded
 * against the parent chat and the context is terminated.
 */
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using System;
using System.Collections.Generic;
using Util.Graph;
using xna = RalmeNo.Adonis.Migration.Contract;

namespace Data.Processor.TeamChat
{
    public class TCMessagesPlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }
            var tcPluginContext = pluginContext as TCPluginContext;
            if (tcPluginContext == null) return;
            TCPluginContext teamChatPluginContext = AveObjectUtility.ParseObject<TCPluginContext>(pluginContext);

            // TCDataType is taken from the data object itself, so batches at any other level pass
            // through unchanged.
            if ((TCObjectLevel)teamChatPluginContext.TCDataType != TCObjectLevel.ChatMsgs) return;

            if (!(teamChatPluginContext.OriginalDataObject is IEnumerable<DataItem>)) return;

            logger.Debug("Start to process plugin for chat message, chat name:" + teamChatPluginContext.Parent?.Name);
            try
            {
                // The mapper depends on the parent container being a TCChat; for any other parent
                // it receives null.
                var mapper = new MapperFactory().Create(teamChatPluginContext.TCService, teamChatPluginContext.Parent as TCChat);
                teamChatPluginContext.AfterDataObject = mapper.Map( teamChatPluginContext.OriginalDataObject as IEnumerable<DataItem>).Result;
            }
            catch (Exception e)
            {
                logger.Debug($"Convert messages for chat: {teamChatPluginContext.Parent.Id} failed, Detail: {e}");
                var response = e.GetOperationResponse<DataItem, TCErrorCode>(teamChatPluginContext.Parent as TCChat);
                ReportCenter.Instance.RecordFailedReport(response);
                // Terminating the context makes the IsTerminate check at the start of each plugin
                // in these files return early for this context.
                pluginContext.IsTerminate = true;
            }
            logger.Debug($"End to process plugin for chat message, chat name:{teamChatPluginContext.Parent?.Name}, messageCount:{teamChatPluginContext.AfterDataObject}");
        }
    }
}
