/*
 * Backup types with explicit, non-contiguous values listed out of numeric order; None is 0, and
 * code that casts to or from int relies on each exact number staying unchanged.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public enum PRDatabaseBackupType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Full = 68,
        [EnumMember]
        Differential = 73,
        [EnumMember]
        Log = 76,
        [EnumMember]
        FileOrFileGroup = 70,
        [EnumMember]
        DifferentialFile = 71,
        [EnumMember]
        Partial = 80,
        [EnumMember]
        DifferentialPartial = 81
    }
}
