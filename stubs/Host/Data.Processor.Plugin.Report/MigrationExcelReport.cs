// Stand-in for the job engine's job report (Data.Processor.Plugin.Report.MigrationExcelReport): counters, the data size of the items recorded successful, progress, job status and summary; on finish it writes the summary (JSON) and the sync details (CSV) to ReportFolder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Data.Processor.Plugin;
using Newtonsoft.Json;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Adonis.Migration.Contract.Object.TeamChat;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Job.Object;
using RalmeNo.Migration.Common;

namespace Data.Processor.Plugin.Report
{
    public class MigrationExcelReport
    {
        private static readonly AveLogger reportLogger = AveLogger.GetInstance(typeof(MigrationExcelReport));

        protected readonly object Lock = new object();
        protected JobStatusInfo mJobStatusInfo = new JobStatusInfo { Type = JobType.TeamChat };
        protected BaseJobDto mBaseJobDto = new BaseJobDto();
        protected List<JobReportDto> mReports = new List<JobReportDto>();
        protected int mTotalCount;
        protected long mTotalDataSize;
        protected long mQuantitySize;

        protected int mSuccessfulChatsCount;
        protected int mSkippedChatsCount;
        protected int mFilteredChatsCount;
        protected int mFailedChatsCount;
        protected int mSuccessfulChatUserCount;
        protected int mSkippedChatUserCount;
        protected int mFilteredChatUserCount;
        protected int mFailedChatUserCount;
        protected int mSuccessfulChatMembersCount;
        protected int mSkippedChatMembersCount;
        protected int mFilteredChatMembersCount;
        protected int mFailedChatMembersCount;
        protected int mSuccessfulChatMessagesCount;
        protected int mSkippedChatMessagesCount;
        protected int mFilteredChatMessagesCount;
        protected int mFailedChatMessagesCount;
        protected int mSuccessfulChatFilesCount;
        protected int mFailedChatFilesCount;
        protected int mSkippedChatFilesCount;
        protected int mFilteredChatFilesCount;
        protected int mSuccessTeamTabCount;
        protected int mSkipTeamTabCount;
        protected int mFailedTeamTabCount;
        protected int mFilterTeamTabCount;

        public event Action<JobStatusInfo> JobStatusChanged;

        public string JobId
        {
            get { return mBaseJobDto.Id; }
            set
            {
                mBaseJobDto.Id = value;
                mJobStatusInfo.Id = value;
            }
        }

        public string ReportFolder { get; set; }

        public int CurrentCount { get; set; }

        public JobStatus? FinalStatus { get; private set; }

        public string FinalComment { get; private set; }

        public List<JobSummary> JobSummaries { get; private set; } = new List<JobSummary>();

        public JobStatusInfo JobStatusInfo
        {
            get { return mJobStatusInfo; }
        }

        public virtual void InitializeDatabase()
        {
            ReportCenter.Instance.Database.InitDatabase(new[] { typeof(SyncDetailEntity), typeof(ErrorCodeEntity), typeof(ErrorDetailEntity) }, new Dictionary<Type, bool>());
        }

        public virtual void StartSubjobMappings()
        {
            SendJobStaus(JobStatus.SubJobMappings, string.Empty);
        }

        public virtual void DoFinish(string exceptionMessage, JobStatus status)
        {
            UpdateJobSummary(status, exceptionMessage);
            Finish(status, exceptionMessage);
        }

        public virtual void SaveSubJobMappings(List<TeamChatUserMappingDto> mappings)
        {
            StartSubjobMappings();
        }

        public virtual void AddReport(JobReportDto reportDto)
        {
            lock (Lock)
            {
                mReports.Add(reportDto);
            }
        }

        internal void AddDataSize(long size)
        {
            lock (Lock)
            {
                mTotalDataSize += size;
            }
        }

        public virtual List<JobSummary> GetJobSummary(JobStatus status, string errorMessage, params string[] args)
        {
            List<JobSummary> summaries = new List<JobSummary>
            {
                new JobSummary { Key = "Status", Value = ConvertToJobState(status) },
                new JobSummary
                {
                    Key = "Comments",
                    Value = errorMessage,
                    PropertyItems = new List<PropertyItem> { new PropertyItem { PropertyType = ParamKey.NormalText, Key = errorMessage, Args = args } }
                },
                new JobSummary { Key = "TotalCount", Value = mReports.Count }
            };
            summaries.ForEach(summary => summary.SubJobId = mBaseJobDto.Id);
            return summaries;
        }

        public virtual void SetTotalCountForJobProgress(int totalCount)
        {
            mTotalCount = totalCount;
        }

        public virtual void AddTotalCountForJobProgress(int count)
        {
            lock (Lock)
            {
                mTotalCount += count;
            }
        }

        public void ReportJobStatus(JobStatus status, string commentKey, string[] commentArgs)
        {
            if (status == JobStatus.Failed || status == JobStatus.Completed || status == JobStatus.Exception)
            {
                JobSummaries = GetJobSummary(status, commentKey, commentArgs ?? new string[0]);
                Finish(status, commentKey);
            }
            else
            {
                SendJobStaus(status, commentKey);
            }
        }

        protected void SendJobStaus(JobStatus status, string comment)
        {
            mJobStatusInfo.Status = ConvertToJobState(status);
            mJobStatusInfo.Comment = comment;
            mJobStatusInfo.Progress = GetProgress();
            reportLogger.Info("Job {0} status {1} ({2}%) {3}", mJobStatusInfo.Id, mJobStatusInfo.Status, mJobStatusInfo.Progress, comment);
            JobStatusChanged?.Invoke(mJobStatusInfo);
        }

        protected void CurrentCountIncrement()
        {
            lock (Lock)
            {
                CurrentCount++;
            }
            int progress = GetProgress();
            if (progress != mJobStatusInfo.Progress)
            {
                SendJobStaus(JobStatus.InProgress, string.Empty);
            }
        }

        protected void UpdateJobSummary(JobStatus status, string message)
        {
            JobSummaries = GetJobSummary(status, message);
        }

        protected void Finish(JobStatus status, string message)
        {
            FinalStatus = status;
            FinalComment = message;
            SendJobStaus(status, message);
            if (!string.IsNullOrEmpty(ReportFolder))
            {
                WriteReportFiles();
            }
        }

        protected string ConvertToJobState(JobStatus status)
        {
            switch (status)
            {
                case JobStatus.Completed:
                    return "Finished";
                case JobStatus.Exception:
                    return "FinishedWithException";
                case JobStatus.Failed:
                    return "Failed";
                case JobStatus.Initializing:
                    return "Initializing";
                default:
                    return "InProgress";
            }
        }

        private int GetProgress()
        {
            if (mTotalCount <= 0)
            {
                return 0;
            }
            return Math.Min(100, CurrentCount * 100 / mTotalCount);
        }

        private void WriteReportFiles()
        {
            Directory.CreateDirectory(ReportFolder);
            File.WriteAllText(Path.Combine(ReportFolder, "JobSummary.json"), JsonConvert.SerializeObject(JobSummaries, Formatting.Indented));
            if (ReportCenter.Instance.Database == null)
            {
                return;
            }
            StringBuilder csv = new StringBuilder();
            csv.AppendLine("StartTime,SourceType,SourceName,SourcePath,DestinationPath,ActionType,Status,ErrorCode,Comment");
            foreach (SyncDetailEntity detail in ReportCenter.Instance.Database.LoadAll<SyncDetailEntity>().OrderBy(detail => detail.StartTime))
            {
                string[] fields =
                {
                    detail.StartTime.ToString("o"), detail.SourceType.ToString(), detail.SourceName, detail.SourcePath, detail.DestinationPath,
                    ((Data.Wrapper.ActionType)detail.ActionType).ToString(), ((SyncStatus)detail.Status).ToString(), detail.ErrorCode, detail.Comment
                };
                csv.AppendLine(string.Join(",", fields.Select(CsvField)));
            }
            File.WriteAllText(Path.Combine(ReportFolder, "SyncDetails.csv"), csv.ToString());
        }

        private static string CsvField(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
