/*
 * A plain class with no data contract attributes that pairs a sub job id with a CommentLevel
 * value.
 */
namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    public class CommentLevelDto
    {
        public string SubJobId { get; set; }

        public CommentLevel CommentLevel { get; set; }
    }
}
