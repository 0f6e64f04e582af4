/*
 * Blob backup results; Failed is 0, so an unset field reads as Failed, and the namespace URI must
 * match the peer's contract.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery")]
    public enum BlobBackupStatus
    {
        [EnumMember]
        Failed = 0,
        [EnumMember]
        Succeed = 1,
        [EnumMember]
        NotExsit = 2
    }
}
