/*
 * Provision kinds for the data contract, numbered implicitly 0 to 4 in declaration order, so an
 * unset field reads as Unknown and reordering changes the integers.
 */
namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://www.ralmeno.com/PlatformRecovery")]
    public enum PRProvisionType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        WebAppClone,
        [EnumMember]
        FarmClone,
        [EnumMember]
        SnapMirrorProvision,
        [EnumMember]
        SnapMirrorDiscover
    }
}
