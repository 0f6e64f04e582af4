/*
 * Archive states numbered 0 to 4; NotStart is the zero default, and NotExist, the last member, is
 * 4.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRNAArchiveStatus
    {
        [EnumMember]
        NotStart = 0,
        [EnumMember]
        ArchiveSucceed,
        [EnumMember]
        ArchiveFailed,
        [EnumMember]
        NonSupport,
        [EnumMember]
        NotExist
    }
}
