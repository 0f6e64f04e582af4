using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object
{
    /// <summary>
    /// Successful is zero, so a default result reads as success. Used marks a host that is in use.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum Result
    {
        /// <summary>
        /// Successful.
        /// </summary>
        [EnumMember]
        Successful,

        /// <summary>
        /// Failed to save.
        /// </summary>
        [EnumMember]
        Failed,

        /// <summary>
        /// The host is used.
        /// </summary>
        [EnumMember]
        Used
    }
}
