/*
 * Values 0, 1, 2 and 4; combined values print as numbers, lacking Flags.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    public enum ReportRule
    {
        Undefine = 0,

        Package = 1,

        ZipCompress = 2,

        CalculateProgress = 4,
    }
}
