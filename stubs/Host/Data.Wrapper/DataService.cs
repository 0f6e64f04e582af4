// Stand-in for the wrapper core's service base and its events (Data.Wrapper.DataService, DataReportCenter, DataProviderFactory).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Data.Wrapper
{
    public delegate void OnThrottlingErrorOccurredEventHandler(DataService dataService, ThrottlingErrorEventArgs args);

    public delegate void OnErrorOccurredEventHandler(DataService dataService, ExceptionEventArgs args);

    public delegate void RecordReportEventHandler(DataService dataService, DataEventArgs<DataContainer> args);

    public class ThrottlingErrorEventArgs : EventArgs
    {
        public TimeSpan WaitTime { get; set; }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }

    public class DataEventArgs<T> : EventArgs
    {
        public T SourceDataObject { get; set; }
    }

    public class DataReportCenter
    {
        public RecordReportEventHandler RecordReport { get; set; }
    }

    public abstract class DataService
    {
        public OnThrottlingErrorOccurredEventHandler OnThrottlingErrorOccurred { get; set; }

        public OnErrorOccurredEventHandler OnErrorOccurred { get; set; }

        public Action<HttpRequestMessage, HttpResponseMessage> OnAPICalled { get; set; }

        public DataReportCenter ReportCenter { get; set; }

        public DataRole DataRole { get; set; }

        public object ServiceDescriptor { get; set; }

        public CancellationToken CancellationToken { get; protected set; }

        public virtual void ConfigFor(CancellationToken cancellationToken)
        {
            CancellationToken = cancellationToken;
        }

        public abstract Task<OperationResponse> Validate(Dictionary<string, object> properties);

        public abstract IAsyncEnumerable<object> Analyze(Dictionary<string, object> properties);

        public abstract Task<OperationResponse<DataItem>> InitializeProperties(DataItem item);

        protected void RaiseErrorOccurred(ExceptionEventArgs args)
        {
            OnErrorOccurred?.Invoke(this, args);
        }
    }

    public abstract class DataProviderFactory
    {
        public abstract object CreateServiceDescriptor(Dictionary<string, object> properties);

        public abstract DataService CreateService(object serviceDescriptor);
    }
}
