/*
 * License source choice with File as 0, the default, and LicenseCode as 1.
 */
namespace RalmeNo.GCommon.Contract.AveLicense.Detail
{
    public enum LicenseMode
    {
        File = 0,

        LicenseCode = 1
    }
}
