/*
 * Data locations numbered 0 to 4; an unset field reads as OnLocalDevice (0), while None is the
 * last member at 4.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRVssDataLocation
    {
        [EnumMember]
        OnLocalDevice,
        [EnumMember]
        OnMedia,
        [EnumMember]
        OnBoth,
        [EnumMember]
        Transporting,
        [EnumMember]
        None
    }
}
