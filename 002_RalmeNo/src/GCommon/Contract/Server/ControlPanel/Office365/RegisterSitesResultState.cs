using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    /// <summary>
    /// Successful is zero, so a default state reads as success. Numbers follow declaration order,
    /// with UiRequiredException at 5, so new states belong at the end.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum RegisterSitesResultState
    {
        /// <summary>
        /// success to register
        /// </summary>
        [EnumMember]
        Successful,

        /// <summary>
        /// failed to register ,because exception occured
        /// </summary>
        [EnumMember]
        Error,

        /// <summary>
        /// has failed to register ,because no available agent
        /// </summary>
        [EnumMember]
        NoAvailableAgent,

        /// <summary>
        /// register several sites, except no available agent, failed to register due to other reasons.
        /// </summary>
        [EnumMember]
        SuccessfulWithFailed,

        [EnumMember]
        Skipped,

        /// <summary>
        /// Exception: There are some log that access sp is pending. UiRequired Exception.
        /// </summary>
        [EnumMember]
        UiRequiredException,
    }
}
