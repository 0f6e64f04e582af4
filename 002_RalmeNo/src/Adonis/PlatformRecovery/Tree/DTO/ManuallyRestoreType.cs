/*
 * Manual restore states with explicit values; 3 is skipped, so Online is 4 and Offline 5, and an
 * unset field reads as Unknown (0).
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum ManuallyRestoreType
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Successfully =1,
        [EnumMember]
        Failed = 2,
        [EnumMember]
        Online =4,
        [EnumMember]
        Offline =5
    }
}
