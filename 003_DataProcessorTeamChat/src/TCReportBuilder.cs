/*
 * A builder override that returns a new TCReportCenter for the given provider type on each call.
 */
using Data.Processor.Plugin;
using Data.Wrapper;

namespace Data.Processor.TeamChat
{
    public class TCReportBuilder : AbstractReportBuilder
    {
        public override DataReportCenter Build(DataProviderType type)
        {
            return new TCReportCenter(type);
        }
    }
}
