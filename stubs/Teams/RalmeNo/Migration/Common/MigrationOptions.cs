// Stands in for the migration options and item states of RalmeNo.Migration.Common (ConflictResolution, MigrationStatus) that the chat file plugins use.
namespace RalmeNo.Migration.Common
{
    public enum ConflictResolution
    {
        Skip = 0,
        Overwrite = 1,
        Override = Overwrite,
        New = 2,
        Append = New
    }

    // Stored as an int in a file mapping's Status: a file whose permissions could not all be set is tried again next run.
    public enum MigrationStatus
    {
        None = 0,
        Finished = 1,
        Skip = 2,
        FinishedSkip = Skip,
        SecurityFailed = 3,
        TryAgain = SecurityFailed,
        Failed = 4
    }
}
