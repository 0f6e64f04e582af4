// Stands in for RalmeNo.Common.O365APIWrapper.Group.O365GroupUtility: the readable message of an exception, unwrapping task aggregates.
using System;
using System.Linq;

namespace RalmeNo.Common.O365APIWrapper.Group
{
    public static class O365GroupUtility
    {
        public static string RetrieveException(Exception exception, bool includeInnerExceptions)
        {
            if (exception == null)
            {
                return string.Empty;
            }
            if (exception is AggregateException aggregate && aggregate.InnerExceptions.Count > 0)
            {
                return string.Join("; ", aggregate.Flatten().InnerExceptions.Select(inner => RetrieveException(inner, includeInnerExceptions)));
            }
            if (!includeInnerExceptions || exception.InnerException == null)
            {
                return exception.Message;
            }
            return exception.Message + " " + RetrieveException(exception.InnerException, true);
        }
    }
}
