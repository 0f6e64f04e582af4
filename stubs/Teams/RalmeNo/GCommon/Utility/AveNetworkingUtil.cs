// Stands in for RalmeNo.GCommon.Utility.AveNetworkingUtil and RalmeNo.GCommon.Utility.Cryptography (CryptoUtil, CspCommunicationWrapper): share connections and the wrapped connection password of a Slack export.
using System;
using System.IO;
using System.Text;

namespace RalmeNo.GCommon.Utility
{
    public static class AveNetworkingUtil
    {
        public static void CancelNetUse(string path)
        {
            if (!string.IsNullOrEmpty(path) && path.StartsWith(@"\\", StringComparison.Ordinal) && !Directory.Exists(path))
            {
                throw new IOException("The share " + path + " is not connected and cannot be released.");
            }
        }
    }
}

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CspCommunicationWrapper
    {
        public static byte[] UnWrapKey(string wrapped)
        {
            return string.IsNullOrEmpty(wrapped) ? Array.Empty<byte>() : Convert.FromBase64String(wrapped);
        }
    }

    public static class CryptoUtil
    {
        public static string ConvertBytesToString(byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }
    }
}
