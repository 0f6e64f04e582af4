/*
 * Snapshot delete outcomes for the data contract; members are numbered 0 to 3 in order, so an
 * unset value reads as Unknown.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Multiple.DTO
{
    [DataContract(Namespace="http://www.ralmeno.com")]
    public enum DeleteSnapshotStatus
    {
        [EnumMember]
        Unknown	,
        [EnumMember]
        Succeed,
        [EnumMember]
        Failed,
        [EnumMember]
        Skip
    }
}
