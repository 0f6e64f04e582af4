// Stand-in for the job engine's plug-in, report and analysis builders (CommonPluginBuilder, AbstractReportBuilder, AbstractAnalyzeService, IJobProgressTrigger).
using System.Collections.Generic;
using System.Threading;
using Data.Processor.Message;
using Data.Wrapper;

namespace Data.Processor.Plugin
{
    public abstract class CommonPluginBuilder
    {
        public object message;

        public abstract IEnumerable<DataPlugin> Build();

        public virtual DataPluginContext BuildPluginContext(DataService dataService, DataContainer parent, Dictionary<string, object> builderParams)
        {
            return new DataPluginContext { DataService = dataService, OperateParams = builderParams };
        }
    }

    public abstract class AbstractReportBuilder
    {
        public abstract DataReportCenter Build(DataProviderType type);
    }

    public interface IJobProgressTrigger
    {
    }

    public abstract class AbstractAnalyzeService
    {
        protected readonly IJobProgressTrigger jobProgressTrigger;
        protected readonly CancellationTokenSource cancellationTokenSource;
        protected readonly CancellationToken cancellationToken;

        protected AbstractAnalyzeService(IJobProgressTrigger jobProgressTrigger, CancellationTokenSource cancellationTokenSource)
        {
            this.jobProgressTrigger = jobProgressTrigger;
            this.cancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();
            cancellationToken = this.cancellationTokenSource.Token;
        }

        public abstract IAsyncEnumerable<object> Analyze(AnalyzeRequestMessage message);
    }
}
