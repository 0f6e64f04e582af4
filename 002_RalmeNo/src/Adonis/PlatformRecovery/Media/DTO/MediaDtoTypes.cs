/*
 * Declares two memberless enums and a memberless cache setting class.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Media.DTO
{
    public enum PlatformType
    {
    }

    public enum ProductVersion
    {
    }

    public class CacheSettingDto
    {
    }
}
