using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    /// <summary>
    /// Specifies the type of export location.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum LocationStorageType
    {
        /// <summary>
        /// Specifies that it is stored in net share.
        /// </summary>
        [EnumMember]
        NetShare,

        /// <summary>
        /// Specifies that it is stored in sftp.
        /// </summary>
        [EnumMember]
        SFTP
    }
}
