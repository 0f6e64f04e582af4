/*
 * Declares CheckResult, an enum with no values.
 */
namespace RalmeNo.GCommon.Contract.Server
{
    public enum CheckResult
    {
    }
}
