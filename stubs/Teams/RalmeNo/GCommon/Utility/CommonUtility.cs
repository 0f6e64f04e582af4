// Stands in for RalmeNo.GCommon.Utility's PathExtension, HashCodeHelper and AveTaskRetryHelper: path joining, stable hashes and a retry loop.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace RalmeNo.GCommon.Utility
{
    public static class PathExtension
    {
        public static string Combine(params string[] paths)
        {
            return PathExtensionCommonContract.Combine(paths);
        }
    }

    public static class HashCodeHelper
    {
        public static string ToMD5HashCode(this string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        public static Guid StringHash(this string input)
        {
            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(input ?? string.Empty)));
        }
    }

    public class AveTaskRetryHelper
    {
        private readonly int retryCount;

        private readonly bool waitBetweenRetries;

        public AveTaskRetryHelper(int retryCount, bool waitBetweenRetries)
        {
            this.retryCount = Math.Max(1, retryCount);
            this.waitBetweenRetries = waitBetweenRetries;
        }

        public void ExecuteWithRetryMechanism(Action action)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception) when (attempt < retryCount)
                {
                    if (waitBetweenRetries)
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(200 * attempt));
                    }
                }
            }
        }
    }
}
