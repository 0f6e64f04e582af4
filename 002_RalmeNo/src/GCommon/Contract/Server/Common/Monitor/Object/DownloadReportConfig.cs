/*
 * Two integer limits for Excel report output: a maximum sheet count and a number of sheets per
 * write.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    public class DownloadReportConfig
    {
        public int MaxSheetNumberOfExcel { get; set; }

        public int MaxNumberOfSheetWriteOnce { get; set; }
    }
}
