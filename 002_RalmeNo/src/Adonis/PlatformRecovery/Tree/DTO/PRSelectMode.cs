/*
 * Selection state; Unknown is -1, so an unset field is NotSelected (0), and Selected takes 1
 * implicitly.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRSelectMode
    {
        [EnumMember]
        Unknown = -1,
        [EnumMember]
        NotSelected = 0,
        [EnumMember]
        Selected
    }
}
