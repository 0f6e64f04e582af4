/*
 * Copies a message property dictionary without the entries keyed by
 * CommonContract.MappingSecretKey or CommonContract.TenantSecretKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Graph;
using Data.Processor.Utility;

namespace data.processor.teams.utility
{
    public class JobMessageUtility
    {
        public static Dictionary<string, string> ConvertMessageProperties(Dictionary<string, string> currentProperties)
        {
            if (currentProperties == null)
            {
                return new Dictionary<string, string>();
            }
            // Keys are compared with case-sensitive Equals, so a key that differs from either
            // secret key only in case is kept.
            return (from x in currentProperties where ! x.Key.Equals(CommonContract.MappingSecretKey) && ! x.Key.Equals(CommonContract.TenantSecretKey) select x).ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
