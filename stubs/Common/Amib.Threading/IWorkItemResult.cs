// Stand-in for Amib.Threading.IWorkItemResult<TResult> (SmartThreadPool): the handle to a queued work item's result.
using System;

namespace Amib.Threading
{
    public interface IWorkItemResult<TResult>
    {
        TResult GetResult(TimeSpan timeout, bool exitOnTimeout);

        void Cancel();
    }
}
