// Stand-in for the migration job contracts (RalmeNo.Adonis.Migration.Contract.Object and .Object.TeamChat): job message, report rows, summaries and status.
using System.Collections.Generic;
using RalmeNo.Adonis.Migration.Contract.Object.TeamChat;
using RalmeNo.GCommon.Contract.Server.Job.Object;

namespace RalmeNo.Adonis.Migration.Contract.Object
{
    public class MigrationMessage
    {
        public object sassMassage;
    }

    public enum UserResolvingRule
    {
        MatchingBySourceUpn = 0,
        MatchingBySourceDisplayName = 1
    }

    public enum JobType
    {
        TeamChat = 621
    }

    public static class TCLevel
    {
        public const char TopLevelOwner = 'u';
        public const char ChatOwner = 'm';
        public const char HtmlComment = 'g';
        public const char HtmlAttachment = 'f';
        public const char TeamsTab = 't';
    }

    public class JobReportDto
    {
        public JobReportDetailStatus Status { get; set; }

        public char Type { get; set; }
    }

    public class JobSummary
    {
        public string Key { get; set; }

        public object Value { get; set; }

        public List<PropertyItem> PropertyItems { get; set; }

        public string SubJobId { get; set; }
    }

    public class BaseJobDto
    {
        public string Id { get; set; }
    }

    public class JobStatusInfo
    {
        public string Id { get; set; }

        public string AgentHost { get; set; }

        public JobType Type { get; set; }

        public int Progress { get; set; }

        public string Status { get; set; }

        public string Comment { get; set; }
    }

    public class MigrationJobStatusInfo : JobStatusInfo
    {
        public List<TeamChatUserMappingDto> TeamChatMappings { get; set; }
    }
}

namespace RalmeNo.Adonis.Migration.Contract.Object.TeamChat
{
    public class TeamChatRunSetting
    {
        public string JobId { get; set; }
    }

    public class TeamChatMigrationMessage : MigrationMessage
    {
        public List<TeamChatUserMappingDto> MappingDtos { get; set; } = new List<TeamChatUserMappingDto>();

        public TeamChatRunSetting RunSetting { get; set; } = new TeamChatRunSetting();
    }

    public class TeamChatUserMappingDto
    {
        public string SourceUrl { get; set; }

        public string DestUrl { get; set; }

        public JobReportDetailStatus TeamChatJobStatus { get; set; }
    }
}
