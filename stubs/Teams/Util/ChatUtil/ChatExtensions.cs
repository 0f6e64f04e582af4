// Stands in for the Util.ChatUtil extensions (ChatExtensions): batching, parallel loops, string compares and user helpers of the chat utilities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using Util.Graph;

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
            return Parallel.ForEachAsync(source, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, (item, cancellationToken) => new ValueTask(body(item)));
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

        public static bool EndWithIgnoreCase(this string value, string other)
        {
            return value != null && other != null && value.EndsWith(other, StringComparison.OrdinalIgnoreCase);
        }

        public static string ReplaceDomain(this string userPrincipalName, string finalDomain)
        {
            if (string.IsNullOrEmpty(userPrincipalName) || string.IsNullOrEmpty(finalDomain) || !userPrincipalName.Contains('@'))
            {
                return userPrincipalName;
            }
            return userPrincipalName.Substring(0, userPrincipalName.LastIndexOf('@') + 1) + finalDomain.TrimStart('@');
        }

        public static TeamUser ConvertToTeamUser(this User user)
        {
            return new TeamUser
            {
                UserId = user.Id,
                DisplayName = user.DisplayName,
                Email = user.Mail ?? user.UserPrincipalName,
                UserPrincipalName = user.UserPrincipalName,
                UserDatBinding = string.Format(TCConstant.UserGraphEndpoint, user.Id),
                Roles = new List<string> { "owner" }
            };
        }

        public static bool IsExternalUser(this User user, UserMappingHandler handler)
        {
            return user?.Id != null && handler.IsExternalUser(user.Id) != null;
        }

        public static string GetViewDisplayName(this User user, UserMappingHandler handler)
        {
            string name = user.DisplayName ?? user.UserPrincipalName ?? TCConstant.FormerUser;
            return user.IsGuestUser() || user.IsExternalUser(handler) ? name + " (Guest)" : name;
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
