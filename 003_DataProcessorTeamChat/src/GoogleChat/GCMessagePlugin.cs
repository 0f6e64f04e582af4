/*
 * Maps Google Chat messages to destination messages before they are written and tracks each
 * space's message state after writing. GCChatMemberPlugin reads that state in ExtendProperty to
 * decide whether a space's members can be added or must be held.
 */
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GCMessagePlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate) return;

            if (!(pluginContext is TCPluginContext)) return;

            var context = pluginContext.ParseObject<TCPluginContext>();

            // Only batches of the Message data type are mapped.
            if (context.TCDataType != TCDataType.Message) return;

            if (!(context.OriginalDataObject is IEnumerable<DataItem>)) return;

            logger.Debug("Start to process plugin for chat message, chat name:" + context.Parent?.Name);
            try
            {
                // A mapper is created for the parent space of each batch, and .Result blocks until
                // the asynchronous Map finishes.
                var mapper = new MapperFactory().Create(context.TCService, context.Parent as GCSpace);
                var messages = mapper.Map(context.OriginalDataObject as IEnumerable<DataItem>).Result;
                context.AfterDataObject = messages;
                // With nothing left to post, the space's messages are already complete.
                if (!messages.Any() && context.Parent is GCSpace space)
                {
                    space.ExtendProperty = MessagesCompleteType.Success.ToString();
                }
            }
            catch (Exception e)
            {
                logger.Debug($"Convert messages for chat: {context.Parent.Id} failed, Detail: {e}");
                // A mapping failure is reported against the parent space and terminates the
                // context, so AfterWrite does nothing for it.
                var failedResult = e.GetOperationResponse<DataItem, TCErrorCode>(context.Parent as GCSpace);
                ReportCenter.Instance.RecordFailedReport(failedResult);
                pluginContext.IsTerminate = true;
            }
            logger.Debug("End to process plugin for chat message, chat name:" + context.Parent?.Name);
        }

        /// <summary>
        /// The parent space's messages count as finished once one of them is posted, or partly
        /// finished when a post fails first, so that its held members can be added.
        /// </summary>
        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate || !(pluginContext is TCPluginContext context)) return;

            // Only responses whose data is a TCMessage and whose parent is a GCSpace update the
            // state.
            if (!(context.OriginalDataObject is OperationResponse response) || !(response.GetData() is TCMessage) || !(context.Parent is GCSpace space)) return;

            if (response.Result == OperationResult.Success)
            {
                space.ExtendProperty = MessagesCompleteType.Success.ToString();
            }
            else if (space.ExtendProperty != MessagesCompleteType.Success.ToString())
            {
                space.ExtendProperty = MessagesCompleteType.PartialSuccess.ToString();
            }
        }
    }
}
