// Stand-in for RalmeNo.GCommon.Utility.Cryptography's HashAlgorithm choice and HashAlgorithmFactory, on System.Security.Cryptography.
using System;
using System.Security.Cryptography;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public enum HashAlgorithm
    {
        MD5 = 0
    }

    public static class HashAlgorithmFactory
    {
        public static System.Security.Cryptography.HashAlgorithm CreateHashAlgorithm(HashAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case HashAlgorithm.MD5:
                    return MD5.Create();
                default:
                    throw new ArgumentOutOfRangeException(nameof(algorithm), algorithm, "The hash algorithm is not supported.");
            }
        }
    }
}
