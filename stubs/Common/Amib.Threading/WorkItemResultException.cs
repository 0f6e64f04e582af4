// Stand-in for Amib.Threading.WorkItemResultException (SmartThreadPool): a work item threw; InnerException is what it threw.
using System;

namespace Amib.Threading
{
    public class WorkItemResultException : Exception
    {
        public WorkItemResultException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
