/*
 * Backup methods with explicit values; None is 0 and Unknown is -1, so an unset field reads as
 * None, not Unknown.
 */
using System;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRBackupMethod
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Unknown = -1,
        [EnumMember]
        NetApp = 1,
        [EnumMember]
        VSS = 2,
        [EnumMember]
        VDI = 3
    }
}
