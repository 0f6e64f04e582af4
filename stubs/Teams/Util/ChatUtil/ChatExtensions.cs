// Stands in for the Util.ChatUtil extensions (ChatExtensions): batching, parallel loops and string helpers of the chat utilities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json;

namespace Util.ChatUtil
{
    public static class ChatExtensions
    {
        public static IEnumerable<IEnumerable<T>> BatchGroup<T>(this IEnumerable<T> source, long maxSize, Func<T, List<T>, bool> canAdd)
        {
            List<T> batch = new List<T>();
            long batchSize = 0;
            foreach (T item in source)
            {
                long size = SizeOf(item);
                if (batch.Count > 0 && (batchSize + size > maxSize || !canAdd(item, batch)))
                {
                    yield return batch;
                    batch = new List<T>();
                    batchSize = 0;
                }
                batch.Add(item);
                batchSize += size;
            }
            if (batch.Count > 0)
            {
                yield return batch;
            }
        }

        public static Task ParallelExecute<T>(this IEnumerable<T> source, Func<T, Task> body)
        {
            return RalmeNo.GCommon.Utility.ParallelExtension.ParallelExecute(source, body, Environment.ProcessorCount);
        }

        public static void ForEachChat<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null)
            {
                return;
            }
            foreach (T item in source.ToList())
            {
                action(item);
            }
        }

        public static bool EqualsIgnoreCaseChat(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static string ReplaceDomain(this string userPrincipalName, string finalDomain)
        {
            if (string.IsNullOrEmpty(userPrincipalName) || string.IsNullOrEmpty(finalDomain) || !userPrincipalName.Contains('@'))
            {
                return userPrincipalName;
            }
            return userPrincipalName.Substring(0, userPrincipalName.LastIndexOf('@') + 1) + finalDomain.TrimStart('@');
        }

        public static string ReplaceFirst(this string text, string oldValue, string newValue)
        {
            int index = string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldValue) ? -1 : text.IndexOf(oldValue, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length);
        }

        public static string FormatWithV1(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        private static long SizeOf<T>(T item)
        {
            TCMessage message = item as TCMessage;
            if (message != null)
            {
                return message.FullSize > 0 ? message.FullSize : message.MessageSize;
            }
            return Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(item));
        }
    }
}
