/*
 * Restore modes in which Default is -1 and None is 0, so an unset field holds None rather than
 * Default.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public enum PRFastCertRestoreMode
    {
        [EnumMember]
        Default = -1,
        [EnumMember]
        None = 0,
        [EnumMember]
        GenerateNew = 1,
        [EnumMember]
        RestoreBackup = 2
    }
}
