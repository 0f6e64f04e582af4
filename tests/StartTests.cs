/*
 * Covers the job's start and its reporting. Three tests run the job process: analyze counts, a
 * scope user missing from the source, and malformed starts that must end in one line and exit code
 * 1. The report test sets the database, the report and a type resolver on the shared ReportCenter
 * singleton before recording, and that state stays on the singleton afterwards. The last test
 * checks which keys JobMessageUtility drops from job properties.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using data.processor.teams.utility;
using Data.Processor.Plugin;
using Data.Processor.TeamChat;
using Data.Processor.TeamChat.Report;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Migration.Common;
using Xunit;

namespace TeamChat.Tests
{
    public class StartTests
    {
        private static readonly string[] Alice = { "u1", "Alice", "alice@contoso.com" };
        private static readonly string[] Bob = { "u2", "Bob", "bob@contoso.com" };

        [Fact]
        public void AnalyzeCountsEachObjectTypeOfTheTenant()
        {
            string tenant = JobProcess.Tenant(JobProcess.NewFolder(), "t1", "contoso.com", Alice, Bob);
            // Three one-on-one chats with two members each give six members; only the first gets
            // messages, two of them, hence Chat: 3, Member: 6 and Message: 2.
            var chats = new[] { "19:a", "19:b", "19:c" }.Select(id => new { id, chatType = "oneOnOne", members = new[] { JobProcess.Member("t1", Alice), JobProcess.Member("t1", Bob) } });
            JobProcess.WriteJson(Path.Combine(tenant, "chats.json"), chats);
            JobProcess.WriteJson(Path.Combine(tenant, "chats", "19:a", "messages.json"), new[] { JobProcess.Message("1", Alice, "<p>one</p>", "2024-01-01T10:00:00Z"), JobProcess.Message("2", Bob, "<p>two</p>", "2024-01-01T10:01:00Z") });

            var (exitCode, output) = JobProcess.Run("analyze", "--source", tenant);

            Assert.Equal(0, exitCode);
            Assert.Contains("Chat: 3", output);
            Assert.Contains("Member: 6", output);
            Assert.Contains("Message: 2", output);
        }

        [Fact]
        public void ScopeUserMissingFromTheTenantFailsTheJob()
        {
            // The source tenant holds only the first user, so the requested source user cannot be
            // found and the job must end with a failed status and a non-zero code.
            string source = JobProcess.Tenant(JobProcess.NewFolder(), "t1", "contoso.com", Alice);
            string destination = JobProcess.Tenant(JobProcess.NewFolder(), "t2", "fabrikam.com", Bob);

            var (exitCode, output) = JobProcess.Run("migrate", "--provider", "Teams", "--source", source, "--source-user", "nobody@contoso.com",
                "--destination", destination, "--destination-user", "bob@contoso.com", "--job", JobProcess.NewFolder());

            Assert.NotEqual(0, exitCode);
            Assert.Contains("Status=Failed", output);
        }

        [Fact]
        public void AMistakeAtTheStartEndsInItsMessageOnOneLineAndExitCodeOne()
        {
            // A path that is never created, used both as a missing source and as the text the
            // error must quote.
            string missing = Path.Combine(JobProcess.NewFolder(), "missing");
            string tenant = JobProcess.Tenant(JobProcess.NewFolder(), "t1", "contoso.com", Alice);
            string[] migrate = { "--source-user", "alice@contoso.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", JobProcess.NewFolder() };
            (string[] Args, string Expected)[] starts =
            {
                (new[] { "analyze", "--source", missing }, missing),
                (new[] { "migrate", "--provider", "Teamz", "--source", tenant }.Concat(migrate).ToArray(), "'Teamz'"),
                (new[] { "migrate", "--provider", "Teams", "--source", missing }.Concat(migrate).ToArray(), missing)
            };

            foreach ((string[] args, string expected) in starts)
            {
                var (exitCode, output) = JobProcess.Run(args);

                Assert.Equal(1, exitCode);
                Assert.Contains(expected, output);
                // After trimming, splitting on newlines must give exactly one line, so the error
                // is printed with nothing else around it.
                Assert.Single(output.Trim().Split('\n'));
            }
        }

        [Fact]
        public void JobReportCountsRecordsByTypeAndFinishesWithException()
        {
            // The report database lives in a fresh temp folder so no earlier rows are present.
            ReportCenter.Instance.Database = new DatabaseHelper(Path.Combine(JobProcess.NewFolder(), "job.db"), "", false);
            TCAnalyzeReportCenter report = new TCAnalyzeReportCenter();
            ReportCenter.Instance.JobReport = report;
            // The resolver maps the Chat level to the character 'c' and every other level to
            // TCLevel.HtmlComment.
            ReportCenter.Instance.ReportTypeResolver = type => type == (int)TCObjectLevel.Chat ? 'c' : TCLevel.HtmlComment;
            // The database is initialised and the progress total set before any record is written.
            report.InitializeDatabase();
            report.SetTotalCountForJobProgress(1);
            DataItem chat = new DataItem { Id = "19:a", Name = "Project", DataType = (int)TCObjectLevel.Chat };
            DataItem message = new DataItem { Id = "1", Name = "Hello", DataType = (int)TCObjectLevel.Message };

            // One chat succeeds and one message fails with UserOrGroupNotFound.
            ReportCenter.Instance.RecordSucceedReport(new OperationResponse<DataItem>(chat));
            ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(message, ErrorCodeCenter.UserOrGroupNotFound));
            // Finishing with Completed must still give Exception as the final status, as the
            // assertions require once a failure has been recorded.
            report.DoFinish(null, JobStatus.Completed);

            Dictionary<string, object> summary = report.JobSummaries.ToDictionary(item => item.Key, item => item.Value);
            Assert.Equal(JobStatus.Exception, report.FinalStatus);
            Assert.Equal(1, summary["SuccessfulChatsCount"]);
            Assert.Equal(1, summary["FailedChatMessagesCount"]);
            // Rows are converted with the invariant culture so type and status texts compare with
            // resources fetched in that same culture.
            List<TCSyncDetailReportModel> rows = ReportCenter.Instance.Database.LoadAll<SyncDetailEntity>()
                .Select(row => TCSyncDetailReportModel.ConvertFromSyncDetailEntity(row, 0, CultureInfo.InvariantCulture)).ToList();
            Assert.Contains(rows, row => row.Name == "Project" && row.Type == TCObjectLevel.Chat.GetResource(CultureInfo.InvariantCulture) && row.Status == SyncStatus.Successful.GetResource(CultureInfo.InvariantCulture));
            // The failed row must carry a non-empty comment.
            Assert.Contains(rows, row => row.Name == "Hello" && row.Status == SyncStatus.Failed.GetResource(CultureInfo.InvariantCulture) && !string.IsNullOrEmpty(row.Comment));
        }

        [Fact]
        public void SecretKeysLeaveTheJobProperties()
        {
            Dictionary<string, string> properties = new Dictionary<string, string>
            {
                [CommonContract.MappingSecretKey] = "m",
                [CommonContract.TenantSecretKey] = "t",
                ["mappingsecretkey"] = "kept",
                ["JobName"] = "job"
            };

            Dictionary<string, string> result = JobMessageUtility.ConvertMessageProperties(properties);

            // Keys are sorted ordinally, where upper-case J comes before lower-case m, matching
            // the expected order.
            Assert.Equal(new[] { "JobName", "mappingsecretkey" }, result.Keys.OrderBy(key => key, System.StringComparer.Ordinal));
            // A null input yields an empty dictionary rather than null.
            Assert.Empty(JobMessageUtility.ConvertMessageProperties(null));
        }
    }
}
