/*
 * Snapshot deletion states numbered 0 to 3; without Flags, AllDeleted (3) is its own member rather
 * than a combination of bits.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://www.ralmeno.com/PlatformRecovery")]
    public enum PRSnapshotRetentionStatus
    {
        [EnumMember]
        NotDeleted,
        [EnumMember]
        SourceDeleted,
        [EnumMember]
        RemoteDeleted,
        [EnumMember]
        AllDeleted
    }
}
