/*
 * LUN check result; Unknown is -1, so the zero default of an unset field is GetALLSucessfully, not
 * Unknown.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum LunCheckType
    {
        [EnumMember]
        Unknown = -1,
        [EnumMember]
        GetALLSucessfully = 0,
        [EnumMember]
        GetALLFailed = 1
    }
}
