/*
 * Flat report row for one source-to-destination mapping: the two addresses, the last job's outcome
 * as text, the migrated size as a string, and item counts per outcome.
 */
namespace Data.Processor.TeamChat
{
    public class TCMappingReportModel
    {
        public string SourceEmailAddress { get; set; }
        public string DestinationEmailAddress { get; set; }
        /// <summary>
        /// The end time is stored as text, so no date parsing or formatting happens in this model.
        /// </summary>
        public string LastEndTime { get; set; }
        public string LastJobStatus { get; set; }
        public string LastJobComment { get; set; }
        public string MigratedSize { get; set; }
        public long SuccessfulCount { get; set; }
        public long WarningCount { get; set; }
        public long ErrorCount { get; set; }
        public long SkippedCount { get; set; }
        public long FilterOutCount { get; set; }
        public string Comment { get; set; }
    }
}
