/*
 * Declares FolderInfo as a public class with no members.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Interface
{
    public class FolderInfo
    {
    }
}
