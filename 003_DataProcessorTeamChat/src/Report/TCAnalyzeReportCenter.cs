/*
 * Extends the migration Excel report to tally team-chat results and push job status. Each added
 * report is counted as a failed or successful item, then its type character selects a per-status
 * counter for chats, chat users, members, messages, files or team tabs. GetJobSummary turns these
 * counters into keyed summary rows stamped with the sub job id. DoFinish picks the final status
 * from the item totals unless an exception message or an earlier top-level failure overrides it.
 * The progress total is set once, then can grow under a lock as files are added.
 */
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Adonis.Migration.Contract.Object.TeamChat;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Job.Object;
using RalmeNo.Migration.Common;
using Data.Processor.Plugin;
using Data.Processor.Plugin.Report;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Data.Processor.TeamChat.Report
{
    public class TCAnalyzeReportCenter : MigrationExcelReport
    {
        /// <summary>
        /// Incremented in AddReport and read by DoFinish to choose between Completed, Failed and
        /// Exception.
        /// </summary>
        public int SuccessItemCount;
        public int FailedItemCount;
        public string SummaryMessage { get => summaryMessage; set => summaryMessage = value; }
        private static readonly AveLogger logger = new AveLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Registers the two mapping entity types with the shared report database. The empty
        /// dictionary passes no per-type flags.
        /// </summary>
        public override void InitializeDatabase()
        {
            Type[] type = {
              typeof(ChatMessageHtmlMappingEntity),
              typeof(HtmlChatMappingEntity)
          };
            Dictionary<Type, bool> entityDicInit = new Dictionary<Type, bool>();
            ReportCenter.Instance.Database.InitDatabase(type, entityDicInit);
        }

        /// <summary>
        /// Replaces the status info with a fresh one for this run's job id at zero progress, then
        /// announces Initializing.
        /// </summary>
        private void ResetJobStatusInfo(TeamChatMigrationMessage message)
        {
            mJobStatusInfo = new MigrationJobStatusInfo()
            {
                AgentHost = RalmeNo.Common.AveEnv.AgentAddress,
                Id = message.RunSetting.JobId,
                Type = JobType.TeamChat,
                Progress = 0
            };
            SendJobStaus(JobStatus.Initializing, string.Empty);
        }

        public override void StartSubjobMappings()
        {
            // The mappings are attached only when the status info is a MigrationJobStatusInfo.
            // Otherwise only the SubJobMappings status is sent.
            if (mJobStatusInfo is MigrationJobStatusInfo)
            {
                (mJobStatusInfo as MigrationJobStatusInfo).TeamChatMappings = teamChatMappings;
            }
            SendJobStaus(JobStatus.SubJobMappings, string.Empty);
        }

        public override void DoFinish(string exceptionMessage, JobStatus status)
        {
            // An earlier top-level failure has already set the job's final state, so neither the
            // summary nor Finish is touched.
            if (TCService.TopLevelFailed)
            {
                logger.Debug("Current job was failed already ,no need to update job status.");
                return;
            }

            // Completed is kept when there is no exception message and there are either no
            // failures or no items at all. For example, 0 successes and 0 failures still finish as
            // Completed, with SummaryMessage unchanged.
            var jobStatusResult = JobStatus.Completed;

            if (string.IsNullOrEmpty(exceptionMessage))
            {
                // For example, 0 successes and 3 failures give Failed, while 5 successes and 2
                // failures give Exception.
                if (SuccessItemCount == 0 && FailedItemCount > 0)
                {
                    jobStatusResult = JobStatus.Failed;
                    SummaryMessage = "Mig_JobFailed";
                }
                else if (SuccessItemCount > 0 && FailedItemCount > 0)
                {
                    jobStatusResult = JobStatus.Exception;
                    SummaryMessage = "Mig_JobCompletedWithException";
                    logger.Info("The job is finished with exception.");
                }
            }
            else
            {
                // A caller-supplied exception message wins: the given status is used as is and the
                // item counts are ignored.
                SummaryMessage = exceptionMessage;
                jobStatusResult = status;
            }

            // Progress is forced to its full total before the final summary and status are sent.
            CurrentCount = mTotalCount;
            UpdateJobSummary(jobStatusResult, SummaryMessage);
            Finish(jobStatusResult, SummaryMessage);
        }

        /// <summary>
        /// The list must hold at least one entry, because index 0 is written. An empty list makes
        /// the List indexer throw ArgumentOutOfRangeException. The list replaces the static one
        /// shared by every instance.
        /// </summary>
        public override void SaveSubJobMappings(List<TeamChatUserMappingDto> siteMappings)
        {
            teamChatMappings = siteMappings;
            teamChatMappings[0].TeamChatJobStatus = JobReportDetailStatus.success;
            StartSubjobMappings();
        }

        /// <summary>
        /// The type character picks the counter group, and the status picks the counter within it.
        /// The listed literal characters all count as chats and are the only types that advance the
        /// current progress count. Any type matching no case changes nothing. The TCLevel constants
        /// must be chars distinct from those literals, or the switch would not compile.
        /// </summary>
        public void SetJobSummary(JobReportDetailStatus status, char type)
        {
            switch (type)
            {
                case '-':
                case '`':
                case 'c':
                case 'd':
                case 'e':
                case 'k':
                case 'r':
                    if (status.Equals(JobReportDetailStatus.success))
                    {
                        mSuccessfulChatsCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.skip))
                    {
                        mSkippedChatsCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.filter))
                    {
                        mFilteredChatsCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.fail))
                    {
                        mFailedChatsCount++;
                    }
                    // This runs for every chat-level report, even when the status matched none of
                    // the four counters above, such as exception.
                    CurrentCountIncrement();
                    break;

                case TCLevel.TopLevelOwner:
                    if (status.Equals(JobReportDetailStatus.success))
                    {
                        mSuccessfulChatUserCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.skip))
                    {
                        mSkippedChatUserCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.filter))
                    {
                        mFilteredChatUserCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.fail))
                    {
                        mFailedChatUserCount++;
                    }
                    break;

                case TCLevel.ChatOwner:
                    if (status.Equals(JobReportDetailStatus.success))
                    {
                        mSuccessfulChatMembersCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.skip))
                    {
                        mSkippedChatMembersCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.filter))
                    {
                        mFilteredChatMembersCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.fail))
                    {
                        mFailedChatMembersCount++;
                    }
                    break;

                case TCLevel.HtmlComment:
                    if (status.Equals(JobReportDetailStatus.success))
                    {
                        mSuccessfulChatMessagesCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.skip))
                    {
                        mSkippedChatMessagesCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.filter))
                    {
                        mFilteredChatMessagesCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.fail))
                    {
                        mFailedChatMessagesCount++;
                    }
                    break;

                case TCLevel.HtmlAttachment:
                    if (status.Equals(JobReportDetailStatus.success))
                    {
                        mSuccessfulChatFilesCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.fail))
                    {
                        mFailedChatFilesCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.skip))
                    {
                        mSkippedChatFilesCount++;
                    }
                    else if (status.Equals(JobReportDetailStatus.filter))
                    {
                        mFilteredChatFilesCount++;
                    }
                    break;

                // Tabs only count success, skip and fail here. Any other status leaves all tab
                // counters unchanged.
                case TCLevel.TeamsTab:
                    switch (status)
                    {
                        case JobReportDetailStatus.success:
                            mSuccessTeamTabCount++; break;
                        case JobReportDetailStatus.skip:
                            mSkipTeamTabCount++; break;
                        case JobReportDetailStatus.fail:
                            mFailedTeamTabCount++; break;
                    }
                    break;
            }
        }

        /// <summary>
        /// The base report is recorded first. Fail and exception count as failed items, while skip,
        /// filter and success all count as successful items. For example, a skipped chat raises
        /// SuccessItemCount and mSkippedChatsCount.
        /// </summary>
        public override void AddReport(JobReportDto reportDto)
        {
            base.AddReport(reportDto);
            if (reportDto.Status.Equals(JobReportDetailStatus.fail) || reportDto.Status.Equals(JobReportDetailStatus.exception))
            {
                FailedItemCount++;
            }
            else
            {
                SuccessItemCount++;
            }
            SetJobSummary(reportDto.Status, reportDto.Type);
        }

        public override List<JobSummary> GetJobSummary(JobStatus status, string errorMessage, params string[] args)
        {
            // An empty argument array is turned into null, so the comment property item carries
            // null rather than an empty array. A null array stays null.
            if (args != null && args.Length == 0)
            {
                args = null;
            }
            // Each total row adds its group's status counters. For example, 2 successful, 1
            // failed, 0 skipped and 1 filtered user give TotalUsersCount 4. The tab total adds
            // only success, fail and skip.
            var summaries = new List<JobSummary>()
            {
                new JobSummary(){
                    Key = "Status",
                    Value = ConvertToJobState(status).ToString()
                },
                new JobSummary(){
                    Key = "Comments",
                    Value = errorMessage,
                    PropertyItems =new List<PropertyItem>()
                    {
                        new PropertyItem(){PropertyType = ParamKey.NormalText,Key = errorMessage,Args = args}
                    }
                },
                new JobSummary(){
                    Key ="DataSize",
                    Value = mTotalDataSize
                },
                new JobSummary(){
                    Key ="DataSizeForQuantity",
                    Value = mQuantitySize
                },
                new JobSummary(){
                    Key ="TotalUsersCount",
                    Value =  mSuccessfulChatUserCount + mFailedChatUserCount + mSkippedChatUserCount + mFilteredChatUserCount
                },
                new JobSummary(){
                    Key ="SuccessfulChatUsersCount",
                    Value = mSuccessfulChatUserCount
                },
                new JobSummary(){
                    Key ="FailedChatUsersCount",
                    Value =  mFailedChatUserCount
                },new JobSummary(){
                    Key ="SkippedChatUsersCount",
                    Value =  mSkippedChatUserCount
                },
                new JobSummary(){
                    Key ="TotalMembersCount",
                    Value =  mSuccessfulChatMembersCount + mFailedChatMembersCount + mSkippedChatMembersCount + mFilteredChatMembersCount
                },
                new JobSummary(){
                    Key ="SuccessfulChatMembersCount",
                    Value = mSuccessfulChatMembersCount
                },
                new JobSummary(){
                    Key ="FailedChatMembersCount",
                    Value =  mFailedChatMembersCount
                },new JobSummary(){
                    Key ="SkippedChatMembersCount",
                    Value =  mSkippedChatMembersCount
                },
                new JobSummary(){
                    Key ="TotalChatsCount",
                    Value =  mSuccessfulChatsCount + mFailedChatsCount+mFilteredChatsCount+mSkippedChatsCount
                },
                new JobSummary(){
                    Key="SuccessfulChatsCount",
                    Value = mSuccessfulChatsCount
                },
                new JobSummary(){
                    Key="FailedChatsCount",
                    Value = mFailedChatsCount
                },
                new JobSummary(){
                    Key ="FilteredChatsCount",
                    Value = mFilteredChatsCount
                },
                new JobSummary(){
                    Key ="SkippedChatsCount",
                    Value =  mSkippedChatsCount
                },
                new JobSummary(){
                    Key ="TotalMessagesCount",
                    Value =  mSuccessfulChatMessagesCount + mFailedChatMessagesCount+mFilteredChatMessagesCount+mSkippedChatMessagesCount
                },
                new JobSummary(){
                    Key="SuccessfulChatMessagesCount",
                    Value = mSuccessfulChatMessagesCount
                },
                new JobSummary(){
                    Key="FailedChatMessagesCount",
                    Value = mFailedChatMessagesCount
                },
                new JobSummary(){
                    Key ="FilteredChatMessagesCount",
                    Value = mFilteredChatMessagesCount
                },
                new JobSummary(){
                    Key ="SkippedChatMessagesCount",
                    Value =  mSkippedChatMessagesCount
                },
                 new JobSummary(){
                    Key ="TotalChatFilesCount",
                    Value =  mSuccessfulChatFilesCount + mFailedChatFilesCount+mFilteredChatFilesCount+mSkippedChatFilesCount
                },
                new JobSummary(){
                    Key="SuccessfulChatFilesCount",
                    Value = mSuccessfulChatFilesCount
                },
                new JobSummary(){
                    Key="FailedChatFilesCount",
                    Value = mFailedChatFilesCount
                },
                new JobSummary(){
                    Key ="FilteredChatFilesCount",
                    Value = mFilteredChatFilesCount
                },
                new JobSummary(){
                    Key ="SkippedChatFilesCount",
                    Value =  mSkippedChatFilesCount
                },
                new JobSummary(){
                    Key ="TeamTabCount",
                    Value =  mSuccessTeamTabCount + mFailedTeamTabCount+mSkipTeamTabCount
                },
                new JobSummary(){
                    Key="TeamFailedTabCount",
                    Value = mFailedTeamTabCount
                },
                new JobSummary(){
                    Key="TeamSkippedTabCount",
                    Value = mSkipTeamTabCount
                },
                new JobSummary(){
                    Key="TeamSuccessTabCount",
                    Value = mSuccessTeamTabCount
                },
                new JobSummary(){
                    Key ="FilteredChatTabsCount",
                    Value = mFilterTeamTabCount
                },

            };
            // Every row is tagged with the base job's id, so mBaseJobDto must be set before the
            // summary is built.
            summaries.ForEach(summary =>
            {
                summary.SubJobId = mBaseJobDto.Id;
            });

            return summaries;
        }

        private string summaryMessage = string.Empty;

        /// <summary>
        /// Cleared on the first SetTotalCountForJobProgress call, so later calls cannot overwrite
        /// the total.
        /// </summary>
        private bool updateCount = true;

        /// <summary>
        /// Static, so every instance in the process shares the same mappings list.
        /// </summary>
        private static List<TeamChatUserMappingDto> teamChatMappings = new List<TeamChatUserMappingDto>();

        /// <summary>
        /// The first call wins. For example, calling with 10 and then 20 leaves the total at 10.
        /// This assignment is not under the lock, so AddTotalCountForJobProgress(5) followed by a
        /// first call with 10 leaves the total at 10.
        /// </summary>
        public override void SetTotalCountForJobProgress(int totalChatCount)
        {
            if (updateCount)
            {
                mTotalCount = totalChatCount;
                logger.Info("Current total chats count is {0}.", mTotalCount);
                updateCount = false;
            }
        }

        /// <summary>
        /// Adds to the total under the shared lock, whether or not the total has been set yet.
        /// </summary>
        public override void AddTotalCountForJobProgress(int fileCount)
        {
            lock (Lock)
            {
                mTotalCount += fileCount;
            }
        }
    }
}
