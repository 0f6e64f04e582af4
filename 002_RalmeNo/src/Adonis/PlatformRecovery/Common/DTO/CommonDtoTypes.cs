/*
 * Declares a staging policy class and a path type enum, both memberless.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Common.DTO
{
    public class PRStagingPolicyDto
    {
    }

    public enum PathType
    {
    }
}
