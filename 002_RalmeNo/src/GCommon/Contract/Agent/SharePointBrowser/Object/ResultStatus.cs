using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    /// <summary>
    /// Represents the auto update result.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ResultStatus
    {
        /// <summary>
        /// Agent is no update.
        /// </summary>
        [EnumMember]
        NoUpdate,

        /// <summary>
        /// Succeed to update.
        /// </summary>
        [EnumMember]
        Successful,

        /// <summary>
        /// Failed because config file is unavailable.
        /// </summary>
        [EnumMember]
        ConfigFileUnavailable,

        /// <summary>
        /// Failed because proxy information is unavailable.
        /// </summary>
        [EnumMember]
        ProxyInformationUnavailable
    }
}
