using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Schedule.Object
{
    /// <summary>
    /// Specifies the option of backup type.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum BackupType
    {
        /// <summary>
        /// Specifies full backup.
        /// </summary>
        [EnumMember]
        Full,
        
        /// <summary>
        /// Specifies incremental backup.
        /// </summary>
        [EnumMember]
        Incremental,
        
        /// <summary>
        /// Specifies differential backup.
        /// </summary>
        [EnumMember]
        Differential
    }
}
