// Stand-in for SmartThreadPool's internal work item: runs one delegate once and holds its result for IWorkItemResult<TResult>.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Amib.Threading
{
    internal interface IQueuedWorkItem
    {
        void Execute();

        void Cancel();
    }

    internal class WorkItem<TResult> : IQueuedWorkItem, IWorkItemResult<TResult>
    {
        private readonly Func<TResult> work;
        private readonly TaskCompletionSource<TResult> completion =
            new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);

        public WorkItem(Func<TResult> work)
        {
            this.work = work;
        }

        public void Execute()
        {
            // A work item cancelled while still queued never runs.
            if (completion.Task.IsCompleted)
            {
                return;
            }
            try
            {
                completion.TrySetResult(work());
            }
            catch (Exception exception)
            {
                completion.TrySetException(exception);
            }
        }

        public TResult GetResult(TimeSpan timeout, bool exitOnTimeout)
        {
            if (timeout.TotalMilliseconds > int.MaxValue)
            {
                timeout = Timeout.InfiniteTimeSpan;
            }
            Task<TResult> task = completion.Task;
            try
            {
                task.Wait(timeout);
            }
            catch (AggregateException)
            {
                // A faulted or cancelled item is reported from its status below.
            }
            if (task.Status == TaskStatus.RanToCompletion)
            {
                return task.Result;
            }
            if (task.IsFaulted)
            {
                Exception exception = task.Exception.InnerException;
                throw new WorkItemResultException("The work item threw an exception: " + exception.Message, exception);
            }
            if (task.IsCanceled)
            {
                throw new OperationCanceledException("The work item was cancelled.");
            }
            if (exitOnTimeout)
            {
                throw new WorkItemTimeoutException("The work item did not complete within " + timeout + ".");
            }
            return default(TResult);
        }

        // A queued item is dropped; a running one cannot be stopped, so its result is abandoned when it ends.
        public void Cancel()
        {
            completion.TrySetCanceled();
        }
    }
}
