/*
 * Database file kinds numbered 0 to 5; PrimaryDataFile is 0, so an unset field reads as
 * PrimaryDataFile, while Unkown is the last member at 5.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public enum PRDBFileType
    {
        [EnumMember]
        PrimaryDataFile = 0,
        [EnumMember]
        SecondaryDataFile = 1,
        [EnumMember]
        LogFile = 2,
        [EnumMember]
        FilestreamFile = 3,
        [EnumMember]
        FullTextData = 4,
        [EnumMember]
        Unkown = 5
    }
}
