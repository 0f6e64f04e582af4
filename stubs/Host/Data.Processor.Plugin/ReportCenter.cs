// Stand-in for the job engine's report center (Data.Processor.Plugin.ReportCenter): writes sync-detail rows to the job database and feeds the job report.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Data.Processor.Plugin.Report;
using Data.Processor.Utility;
using Data.Wrapper;
using Newtonsoft.Json;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Adonis.Migration.Contract.Object.TeamChat;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Job.Object;
using RalmeNo.Migration.Common;

namespace Data.Processor.Plugin
{
    public class ReportCenter
    {
        private static readonly AveLogger logger = AveLogger.GetInstance(typeof(ReportCenter));

        private readonly object recordLock = new object();
        private readonly ConcurrentDictionary<DataRole, TimeSpan> throttlingTimes = new ConcurrentDictionary<DataRole, TimeSpan>();
        private readonly ConcurrentDictionary<string, long> apiCalls = new ConcurrentDictionary<string, long>();
        private readonly List<TeamChatUserMappingDto> subJobs = new List<TeamChatUserMappingDto>();

        public static ReportCenter Instance { get; } = new ReportCenter();

        public static ConcurrentDictionary<string, string> SrcToDstIdMapping { get; } = new ConcurrentDictionary<string, string>();

        public static string SourceTopLevelId { get; set; }

        public static string DestinationTopLevelId { get; set; }

        public DatabaseHelper Database { get; set; }

        public MigrationExcelReport JobReport { get; set; }

        public Func<int, char> ReportTypeResolver { get; set; } = dataType => (char)dataType;

        public event Action<SyncDetailEntity> ReportRecorded;

        public JobStatus? JobStatus { get; private set; }

        public string JobStatusCommentKey { get; private set; }

        public string[] JobStatusCommentArgs { get; private set; }

        public IReadOnlyList<TeamChatUserMappingDto> SubJobs
        {
            get
            {
                lock (subJobs)
                {
                    return subJobs.ToList();
                }
            }
        }

        public void RecordSucceedReport(OperationResponse response)
        {
            RecordResponse(response, null, SyncStatus.Successful);
        }

        public void RecordWarningReport(OperationResponse response)
        {
            RecordResponse(response, null, SyncStatus.Warning);
        }

        public void RecordFailedReport(OperationResponse response)
        {
            RecordResponse(response, null, SyncStatus.Failed);
        }

        public void RecordFailedReport(OperationResponse response, DataObject destination)
        {
            RecordResponse(response, destination, SyncStatus.Failed);
        }

        public void RecordFailedReport(DataObject source, DataObject destination, string comment, string commentKey, string[] commentArgs = null, string errorCode = null)
        {
            Record(source, destination, SyncStatus.Failed, comment, commentKey, commentArgs, errorCode);
        }

        public void RecordSkipReport(DataObject source, DataObject destination, string comment, string commentKey)
        {
            Record(source, destination, SyncStatus.Skipped, comment, commentKey, null, null);
        }

        public void SetJobStatus(JobStatus status, string commentKey, string[] commentArgs)
        {
            JobStatus = status;
            JobStatusCommentKey = commentKey;
            JobStatusCommentArgs = commentArgs;
            logger.Info("Job status set to {0}: {1}", status, commentKey);
            if (status == RalmeNo.Migration.Common.JobStatus.Failed)
            {
                StopController.NeedStopJob = true;
            }
            JobReport?.ReportJobStatus(status, commentKey, commentArgs);
        }

        public void SetThrotting(TimeSpan waitTime, DataRole dataRole)
        {
            throttlingTimes.AddOrUpdate(dataRole, waitTime, (role, total) => total + waitTime);
            logger.Warn("The {0} service is throttled, waiting {1}.", dataRole, waitTime);
        }

        public void SaveAPICall(HttpRequestMessage request, HttpResponseMessage response)
        {
            string key = string.Format("{0} {1} {2}", request?.Method, request?.RequestUri?.Host, response == null ? "-" : ((int)response.StatusCode).ToString());
            apiCalls.AddOrUpdate(key, 1, (name, count) => count + 1);
        }

        public void AddFilesCountForProgress(int count)
        {
            JobReport?.AddTotalCountForJobProgress(count);
        }

        public void InsertSubJobsInformation(List<TeamChatUserMappingDto> mappings)
        {
            if (mappings == null || mappings.Count == 0)
            {
                return;
            }
            lock (subJobs)
            {
                subJobs.AddRange(mappings);
            }
            JobReport?.SaveSubJobMappings(mappings);
        }

        private void RecordResponse(OperationResponse response, DataObject destination, SyncStatus status)
        {
            if (response == null)
            {
                return;
            }
            DataObject data = response.GetData() as DataObject;
            DataObject source = data?.OriginalObject ?? data;
            DataObject written = destination ?? (data?.OriginalObject != null ? data : null);
            if (status == SyncStatus.Successful || status == SyncStatus.Warning)
            {
                Record(source, written, status, response.Message, response.MessageKey, response.MessageArgs, null);
            }
            else
            {
                Record(source, written, status, response.Message, response.MessageKey, response.MessageArgs, response.ErrorCode);
            }
        }

        private void Record(DataObject source, DataObject destination, SyncStatus status, string comment, string commentKey, string[] commentArgs, string errorCode)
        {
            DataObject item = source ?? destination;
            SyncDetailEntity detail = new SyncDetailEntity
            {
                Id = Guid.NewGuid().ToString("N"),
                SourceId = item?.Id,
                SourceName = item?.Name ?? item?.DisplayName,
                SourceType = item?.DataType ?? 0,
                SourcePath = source?.FullPathForReport,
                DestinationId = destination?.Id,
                DestinationPath = destination?.FullPathForReport,
                ActionType = (int)((destination ?? item)?.ActionType ?? ActionType.None),
                Status = (int)status,
                StartTime = DateTime.UtcNow,
                CommentKey = commentKey,
                CommentArgs = commentArgs == null ? null : JsonConvert.SerializeObject(commentArgs),
                Comment = comment,
                ErrorCode = errorCode
            };
            lock (recordLock)
            {
                if (Database != null)
                {
                    Database.ReplaceInto(new[] { detail }).Wait();
                    if (status == SyncStatus.Failed)
                    {
                        SaveError(detail);
                    }
                }
                JobReport?.AddReport(new JobReportDto { Status = ToDetailStatus(status), Type = ReportTypeResolver(detail.SourceType) });
                if (status == SyncStatus.Successful)
                {
                    // Files and messages carry their Size, on the source or on what was written.
                    JobReport?.AddDataSize(Math.Max(SizeOf(source), SizeOf(destination)));
                }
            }
            ReportRecorded?.Invoke(detail);
        }

        private void SaveError(SyncDetailEntity detail)
        {
            string code = detail.ErrorCode ?? detail.CommentKey ?? string.Empty;
            Database.ReplaceInto(new[] { new ErrorDetailEntity { Id = detail.Id, SyncDetailId = detail.Id, SourceId = detail.SourceId, ErrorCode = code, Comment = detail.Comment } }).Wait();
            ErrorCodeEntity errorCode = Database.LoadByIds<ErrorCodeEntity>("ErrorCode", new[] { code }).FirstOrDefault()
                ?? new ErrorCodeEntity { ErrorCode = code, CommentKey = detail.CommentKey, Comment = detail.Comment };
            errorCode.Count++;
            Database.ReplaceInto(new[] { errorCode }).Wait();
        }

        private static long SizeOf(DataObject data)
        {
            return Convert.ToInt64(data?.GetType().GetProperty("Size")?.GetValue(data) ?? 0L);
        }

        private static JobReportDetailStatus ToDetailStatus(SyncStatus status)
        {
            switch (status)
            {
                case SyncStatus.Failed:
                    return JobReportDetailStatus.fail;
                case SyncStatus.Skipped:
                    return JobReportDetailStatus.skip;
                case SyncStatus.Filtered:
                    return JobReportDetailStatus.filter;
                default:
                    return JobReportDetailStatus.success;
            }
        }
    }
}
