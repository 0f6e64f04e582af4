/*
 * Two reserved-space modes; SameToSource is 0, so it is what an unset field holds.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace="http://www.ralmeno.com/PlatformRecovery")]
    public enum PRStorageReservedSpaceType
    {
        [EnumMember]
        SameToSource,
        [EnumMember]
        CustomizedPercentage
    }
}
