/*
 * Access levels carried by data contract, numbered 0 to 3 in order; NOT_SUPPORT is 0, so it is
 * what an unset field holds.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public enum NonTransactedAccess
    {
        [EnumMember]
        NOT_SUPPORT,
        [EnumMember]
        OFF,
        [EnumMember]
        READ_ONLY,
        [EnumMember]
        FULL
    }
}
