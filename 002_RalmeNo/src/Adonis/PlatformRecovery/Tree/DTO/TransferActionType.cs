/*
 * Transfer methods as bit flags; Socket | Odx gives 3, so test for a member with a mask or HasFlag
 * rather than equality.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [Flags]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public enum TransferActionType
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Socket = 1,
        [EnumMember]
        Odx = 2,
        [EnumMember]
        MLB = 4
    }
}
