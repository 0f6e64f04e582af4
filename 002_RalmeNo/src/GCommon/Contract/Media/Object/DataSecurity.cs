using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Media.Object
{
    /// <summary>
    /// Specifies the secutity type of the specified package.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    [Flags]
    public enum DataSecurity
    {
        /// <summary>
        /// None.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// Compression of media machine.
        /// </summary>
        [EnumMember]
        CompressionMedia = 0x04,

        /// <summary>
        /// Compression of agent machine.
        /// </summary>
        [EnumMember]
        CompressionAgent = 0x10,

        /// <summary>
        /// Encryption of media machine.
        /// </summary>
        [EnumMember]
        EncryptionMedia = 0x08,

        /// <summary>
        /// Encryption of agent machine.
        /// </summary>
        [EnumMember]
        EncryptionAgent = 0x20,
    }
}
