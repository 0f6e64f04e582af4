/*
 * Holds a mapping identity and an expiry time, plus source and destination tenant ids that only
 * same-assembly code can set.
 */
using System;

namespace Data.Processor.TeamChat
{
    class SyncToken
    {
        public string MappingIdentity { get; set; }

        public DateTimeOffset ExpiresOn { get; set; }

        public string SrcTenantId { get; internal set; }

        public string DestTenantId { get; internal set; }
        public string SrcId { get; internal set; }
    }
}
