/*
 * Verify states numbered 0 to 4 with the same layout as PRNAArchiveStatus; NotStart is the zero
 * default.
 */
using System.Runtime.Serialization;
namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRNAVerifyStatus
    {
        [EnumMember]
        NotStart = 0,
        [EnumMember]
        VerifySucceed,
        [EnumMember]
        VerifyFailed,
        [EnumMember]
        NonSupport,
        [EnumMember]
        NotExist
    }
}
