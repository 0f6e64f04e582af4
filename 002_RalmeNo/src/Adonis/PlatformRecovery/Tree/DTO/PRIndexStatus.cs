/*
 * Index progress and results; NotStart is 0 and the rest follow implicitly from 1 to 6, so
 * inserting a member renumbers all later ones.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRIndexStatus
    {
        [EnumMember]
        NotStart = 0,
        [EnumMember]
        Indexing,
        [EnumMember]
        IndexSucceed,
        [EnumMember]
        IndexFailed,
        [EnumMember]
        Nonsupport,
        [EnumMember]
        Partial,
        [EnumMember]
        NoneLevel
    }
}
