// Stands in for RalmeNo.GCommon.Utility's parallel extension: runs an async body over a collection with at most a given number at once.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalmeNo.GCommon.Utility
{
    public static class ParallelExtension
    {
        public static Task ParallelExecute<T>(this IEnumerable<T> source, Func<T, Task> body, int maxParallelism)
        {
            ParallelOptions options = new ParallelOptions { MaxDegreeOfParallelism = maxParallelism > 0 ? maxParallelism : Environment.ProcessorCount };
            return Parallel.ForEachAsync(source, options, (item, cancellationToken) => new ValueTask(body(item)));
        }
    }
}
