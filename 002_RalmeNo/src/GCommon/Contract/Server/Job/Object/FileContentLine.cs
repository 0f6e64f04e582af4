/*
 * A plain, unattributed class that holds one line of file text with an integer RowType.
 */
namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    public class FileContentLine
    {
        public string FileLine { get; set; }
        public int RowType { get; set; }
    }
}
