using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    /// <summary>
    /// Deleted is -1 so that the zero default is Unknown, the value the member comment ties to
    /// error returns. Numbers are explicit, so new states take 9 onward rather than shifting
    /// existing ones.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum PlanStatus
    {
        /// <summary>
        /// Deleted.
        /// </summary>
        [EnumMember]
        Deleted = -1,

        /// <summary>
        /// Unknown status, often used in some error returned.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Draft, Plan created but without any full sync.
        /// </summary>
        [EnumMember]
        Draft = 1,

        /// <summary>
        /// Full Sync completed.
        /// </summary>
        [EnumMember]
        Completed = 2,

        /// <summary>
        /// Plan paused.
        /// </summary>
        [EnumMember]
        Paused = 3,

        /// <summary>
        /// Wait for start sync.
        /// </summary>
        [EnumMember]
        WaitSync = 4,

        /// <summary>
        /// It is running.
        /// </summary>
        [EnumMember]
        Syncing = 5,

        /// <summary>
        /// Restore to production point.
        /// </summary>
        [EnumMember]
        Resume = 6,

        [EnumMember]
        NeedManualSync = 7,

        /// <summary>
        /// Plan sync task has been stopped.
        /// </summary>
        [EnumMember]
        Stopped = 8
    }
}
