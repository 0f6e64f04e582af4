using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.IO;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GCMessagePlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate) return;

            if (!(pluginContext is TCPluginContext)) return;

            var context = pluginContext.ParseObject<TCPluginContext>();

            // Only thread messages are converted here. Other data types pass through untouched.
            if (context.TCDataType != TCDataType.Message) return;

            if (!(context.OriginalDataObject is IEnumerable<DataItem>)) return;

            logger.Debug("Start to process plugin for chat message, chat name:" + context.Parent?.Name);
            try
            {
                var mapper = new MapperFactory().Create(context.TCService, context.Parent as GCSpace);
                // Result blocks until mapping ends, and a mapping exception surfaces here to the
                // catch.
                context.AfterDataObject = mapper.Map(context.OriginalDataObject as IEnumerable<DataItem>).Result;
            }
            catch (Exception e)
            {
                logger.Debug($"Convert messages for chat: {context.Parent.Id} failed, Detail: {e}");
                var failedResult = e.GetOperationResponse<DataItem, TCErrorCode>(context.Parent as GCSpace);
                ReportCenter.Instance.RecordFailedReport(failedResult);
                // Any conversion failure reports the whole chat as failed and terminates this
                // context.
                pluginContext.IsTerminate = true;
            }
            logger.Debug("End to process plugin for chat message, chat name:" + context.Parent?.Name);
        }
    }
}
