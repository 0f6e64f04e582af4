namespace RalmeNo.GCommon.Contract
{
    /// <summary>
    /// MultiSubJob is the zero value, so an unset field means multiple sub-jobs.
    /// </summary>
    public enum SubJobModeType
    {
        /// <summary>
        /// Classic Mode Report.
        /// </summary>
        MultiSubJob,

        /// <summary>
        /// Unified Mode Report.
        /// </summary>
        OneSubJob
    }
}
