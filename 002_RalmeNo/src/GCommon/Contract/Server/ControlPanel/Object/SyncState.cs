using System;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    /// <summary>
    /// NotSync is zero, so a job with no state set reads as not synced.
    /// </summary>
    public enum SyncState
    {
        /// <summary>
        /// Job not sync with data source.
        /// </summary>
        NotSync,

        /// <summary>
        /// Job has been synced.
        /// </summary>
        Synced
    }
}
