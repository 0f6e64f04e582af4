/*
 * Records reports through the base TCReportPlugin and then disposes the source object held by the
 * reported data object, when it implements IDisposable.
 */
using Data.Processor.Plugin;
using Data.Wrapper;
using System;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GCReportPlugin : TCReportPlugin
    {
        public override void RecordReport(DataPluginContext pluginContext)
        {
            // The base report is recorded before the source object is disposed.
            base.RecordReport(pluginContext);
            if (pluginContext.OriginalDataObject is OperationResponse response && response.GetData() is DataObject dataObject)
            {
                (dataObject.OriginalObject as IDisposable)?.Dispose();
            }
        }
    }

}
