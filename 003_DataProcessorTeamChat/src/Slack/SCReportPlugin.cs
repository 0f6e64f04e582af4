/*
 * Records the report through the base class first, then disposes the written data object when it
 * implements IDisposable, so it is released only after reporting has used it.
 */
using Data.Wrapper;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat.Slack
{
    public class SCReportPlugin : TCReportPlugin
    {
        public override void RecordReport(DataPluginContext pluginContext)
        {
            base.RecordReport(pluginContext);
            if (pluginContext.OriginalDataObject is OperationResponse operationResponse)
            {
                if (operationResponse.GetData() is DataObject dataObject)
                {
                    if (dataObject is System.IDisposable dispose)
                    {
                        // 如果dataObject继承自IDisposable，则进行强制回收
                        dispose.Dispose();
                    }
                }
            }
        }
    }
}
