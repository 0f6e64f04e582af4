/*
 * Declares two memberless enums and a memberless column model class.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    public enum ReportFileType
    {
    }

    public enum ControlResult
    {
    }

    public class ColumnModel
    {
    }
}
