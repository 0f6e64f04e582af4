// Stand-in for the common report error codes (RalmeNo.GCommon.Contract.ErrorCode.ErrorCodes, ErrorCode).
namespace RalmeNo.GCommon.Contract.ErrorCode
{
    public static class ErrorCodes
    {
        public const string CO_FileDownloadTimeout = "CO-0001";
        public const string TC_FileIsCheckedOut = "TC-0101";
        public const string LongPathFailed = "CO-0002";
    }

    public class ErrorCode
    {
        public string Code { get; set; }
    }
}
