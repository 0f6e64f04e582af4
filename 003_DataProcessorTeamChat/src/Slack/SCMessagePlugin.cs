/*
 * Converts a chat's message batch into destination messages before writing, and marks the source
 * chat's messages complete after a successful write. BeforeWrite builds a mapper for the parent
 * chat and maps the batch. If that fails, it records a failed report and sets IsTerminate, which
 * makes AfterWrite return at once.
 */
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// 将ChatMessage转成GraphMessage
    ///   
    /// </summary>
    public class SCMessagePlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext context))
            {
                return;
            }

            TCPluginContext tCPluginContext = context.ParseObject<TCPluginContext>();

            if (tCPluginContext.TCDataType != TCDataType.ChatMessage)
            {
                return;
            }

            if (!(tCPluginContext.OriginalDataObject is IEnumerable<DataItem>))
            {
                return;
            }


            logger.Debug("Start to process plugin for chat message, chat name:" + tCPluginContext.Parent?.Name);
            try
            {
                var messageMapper = new MapperFactory().Create(tCPluginContext.TCService, tCPluginContext.Parent as SCChat);
                // Result blocks on the asynchronous mapping. A failure inside it surfaces as an
                // exception that the catch below handles.
                tCPluginContext.AfterDataObject = messageMapper.Map(tCPluginContext.OriginalDataObject as IEnumerable<DataItem>).Result;
            }
            catch (Exception ex)
            {
                logger.Debug($"Convert messages for chat: {tCPluginContext.Parent.Id} failed, Detail: {ex}");
                var response = ex.GetOperationResponse<DataItem, TCErrorCode>(tCPluginContext.Parent as SCChat);
                ReportCenter.Instance.RecordFailedReport(response);
                // Setting IsTerminate makes later stages that check it, including AfterWrite, skip
                // this context.
                pluginContext.IsTerminate = true;
            }
            logger.Debug("End to process plugin for chat message, chat name:" + tCPluginContext.Parent?.Name);

        }

        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }
            if (!(pluginContext.OriginalDataObject is OperationResponse or))
            {
                return;
            }

            if (or.Result != OperationResult.Succeed)
            {
                return;
            }

            // Only a successful write whose data is a TCMessage wrapping an SCMessage changes the
            // chat's status.
            if (!(or.GetData() is TCMessage tcMessage))
            {
                return;
            }

            if (!(tcMessage.OriginalObject is SCMessage scMessage))
            {
                return;
            }

            if (!(pluginContext is TCPluginContext context))
            {
                return;
            }

            var scChat = context.ParseObject<TCPluginContext>().Parent.ParseObject<SCChat>();
            // The status is set on the parent chat object reached through the context.
            scChat.MessagesCompleteStatus = MessagesCompleteType.Complete;
        }


    }
}
