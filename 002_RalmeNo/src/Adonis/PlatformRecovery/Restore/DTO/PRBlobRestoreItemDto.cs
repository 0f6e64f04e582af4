/*
 * Declares PRBlobRestoreItemDto as a public class with no members.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Restore.DTO
{
    public class PRBlobRestoreItemDto
    {
    }
}
