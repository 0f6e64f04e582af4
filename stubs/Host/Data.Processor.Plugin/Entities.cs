// Stand-in for the job engine's report tables and analysis rows (SyncDetailEntity, ErrorCodeEntity, ErrorDetailEntity, SyncStatus, AnalyzeObjectTypeEntity).
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Processor.Plugin
{
    public enum SyncStatus
    {
        NotStarted = 0,
        Successful = 1,
        Failed = 2,
        Skipped = 3,
        Warning = 4,
        Filtered = 5
    }

    [Table("SyncDetail")]
    public class SyncDetailEntity
    {
        [Key]
        public string Id { get; set; }
        public string SourceId { get; set; }
        public string SourceName { get; set; }
        public int SourceType { get; set; }
        public string SourcePath { get; set; }
        public string DestinationId { get; set; }
        public string DestinationPath { get; set; }
        public int ActionType { get; set; }
        public int Status { get; set; }
        public DateTime StartTime { get; set; }
        public string CommentKey { get; set; }
        public string CommentArgs { get; set; }
        public string Comment { get; set; }
        public string ErrorCode { get; set; }
    }

    [Table("ErrorCode")]
    public class ErrorCodeEntity
    {
        [Key]
        public string ErrorCode { get; set; }
        public string CommentKey { get; set; }
        public string Comment { get; set; }
        public int Count { get; set; }
    }

    [Table("ErrorDetail")]
    public class ErrorDetailEntity
    {
        [Key]
        public string Id { get; set; }
        public string SyncDetailId { get; set; }
        public string SourceId { get; set; }
        public string ErrorCode { get; set; }
        public string Comment { get; set; }
    }

    [Table("AnalyzeObjectType")]
    public class AnalyzeObjectTypeEntity
    {
        public string Provider { get; set; }
        public int Type { get; set; }
        public long TotalSize { get; set; }
        public long TotalCount { get; set; }
    }
}
