// Stand-in for the migration job status and its report texts (RalmeNo.Migration.Common.JobStatus, RalmeNo.Migration.Common.Resources.MigrationReport).
namespace RalmeNo.Migration.Common
{
    public enum JobStatus
    {
        Initializing = 0,
        InProgress = 1,
        SubJobMappings = 2,
        Completed = 3,
        Exception = 4,
        Failed = 5
    }
}

namespace RalmeNo.Migration.Common.Resources
{
    public static class MigrationReport
    {
        public static string Migration_FileSystem_FileSameName => "A file with the same name already exists in the destination.";
        public static string Migration_FileSystem_FileNewVersionExists => "A newer version of the file exists in the destination.";
        public static string Slack_ThirdPartAppFileNotSupport => "Files of third-party apps are not supported.";
    }
}
