/*
 * Mapping states; NotStart is 0 and the others run 1 to 4 implicitly, so an unset field reads as
 * NotStart.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRMappingStatus
    {
        [EnumMember]
        NotStart = 0,
        [EnumMember]
        OnMapping,
        [EnumMember]
        MappingSucceed,
        [EnumMember]
        MappingFailed,
        [EnumMember]
        Nonsupport
    }
}
