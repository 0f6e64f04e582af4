// Stand-in for Amib.Threading.WorkItemTimeoutException (SmartThreadPool): a work item's result was not ready in time.
using System;

namespace Amib.Threading
{
    public class WorkItemTimeoutException : Exception
    {
        public WorkItemTimeoutException(string message)
            : base(message)
        {
        }
    }
}
