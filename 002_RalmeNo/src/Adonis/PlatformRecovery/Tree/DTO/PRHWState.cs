/*
 * Support state with UnKnown at -1; an unset field holds 0, which is NotSupportByHW, not UnKnown.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRHWState
    {
        [EnumMember]
        UnKnown = -1,
        [EnumMember]
        NotSupportByHW =0,
        [EnumMember]
        SupportByHW =1
    }
}
