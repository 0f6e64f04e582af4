/*
 * Retention outcomes with the same names and values 0 to 3 as DeleteSnapshotStatus, plus Exception
 * at 4; an unset value reads as Unknown.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Multiple.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum SnapshotRetentionStatus
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Succeed = 1,
        [EnumMember]
        Failed = 2,
        [EnumMember]
        Skip = 3,
        [EnumMember]
        Exception = 4,
    }
}
