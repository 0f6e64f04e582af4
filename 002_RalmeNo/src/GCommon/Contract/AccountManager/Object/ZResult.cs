/*
 * Outcome codes numbered 0 to 14 in declaration order, so a default-initialized ZResult is
 * AlreadyExisted rather than Successful.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ZResult
    {
        [EnumMember]
        AlreadyExisted,

        [EnumMember]
        NotExist,

        /// <summary>
        /// Successful is 2, so success checks must compare with this member, not with zero.
        /// </summary>
        [EnumMember]
        Successful,

        [EnumMember]
        Failed,

        [EnumMember]
        ArgumentNull,

        [EnumMember]
        HasChildren,

        [EnumMember]
        IncorrectPassword,

        [EnumMember]
        NoPermission,

        [EnumMember]
        BeTiedUp,

        [EnumMember]
        GroupContainUser,

        [EnumMember]
        GroupContainData,

        [EnumMember]
        GroupContainBadUser,

        [EnumMember]
        IsStatusAccount,

        [EnumMember]
        IsSystemRole,

        [EnumMember]
        IsLastPowerUser,
    }
}
