// Stand-in for Amib.Threading.SmartThreadPool: a pool running queued work items on at most MaxThreads dedicated threads.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Amib.Threading
{
    public class SmartThreadPool : IDisposable
    {
        private readonly object sync = new object();
        private readonly Queue<IQueuedWorkItem> pending = new Queue<IQueuedWorkItem>();
        private int runningWorkers;
        private bool disposed;

        public string Name { get; set; }

        public int MaxThreads { get; set; } = Environment.ProcessorCount;

        // Workers start when work is queued and end when the queue is empty, so no thread is kept idle.
        public int MinThreads { get; set; }

        public IWorkItemResult<TResult> QueueWorkItem<T1, TResult>(Func<T1, TResult> function, T1 argument)
        {
            return Enqueue(new WorkItem<TResult>(() => function(argument)));
        }

        // Normal is the only priority, so work items run first in, first out.
        public IWorkItemResult<TResult> QueueWorkItem<T1, T2, TResult>(Func<T1, T2, TResult> function, T1 argument1, T2 argument2,
            WorkItemPriority priority)
        {
            return Enqueue(new WorkItem<TResult>(() => function(argument1, argument2)));
        }

        private IWorkItemResult<TResult> Enqueue<TResult>(WorkItem<TResult> workItem)
        {
            lock (sync)
            {
                if (disposed)
                {
                    throw new ObjectDisposedException(Name ?? nameof(SmartThreadPool));
                }
                pending.Enqueue(workItem);
                if (runningWorkers < Math.Max(1, MaxThreads))
                {
                    runningWorkers++;
                    Task.Factory.StartNew(RunWorker, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                }
            }
            return workItem;
        }

        private void RunWorker()
        {
            Thread.CurrentThread.Name = Name;
            while (true)
            {
                IQueuedWorkItem workItem;
                lock (sync)
                {
                    if (disposed || pending.Count == 0)
                    {
                        runningWorkers--;
                        return;
                    }
                    workItem = pending.Dequeue();
                }
                workItem.Execute();
            }
        }

        // Queued items are cancelled; running items are not waited for and finish on their own threads.
        public void Dispose()
        {
            List<IQueuedWorkItem> cancelled;
            lock (sync)
            {
                disposed = true;
                cancelled = new List<IQueuedWorkItem>(pending);
                pending.Clear();
            }
            foreach (IQueuedWorkItem workItem in cancelled)
            {
                workItem.Cancel();
            }
        }
    }
}
