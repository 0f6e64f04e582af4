/*
 * Declares the ModuleName enum and LicenseDataDetail class, both without members.
 */
namespace RalmeNo.GCommon.Contract.AveLicense.Detail
{
    public enum ModuleName
    {
    }

    public class LicenseDataDetail
    {
    }
}
