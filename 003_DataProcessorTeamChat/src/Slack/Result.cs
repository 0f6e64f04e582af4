/*
 * Enumerates the operation performed and the resulting status; Status.None is -1, Success is 0,
 * and the later values count up from 1.
 */
namespace Data.Processor.TeamChat.Slack
{
    public enum Operation
    {
        None,
        Upate,
        CreatedNew,
        Skipped
    }
    public enum Status
    {
        None = -1,
        Success = 0,
        Failed,
        Skipped,
        Filtered,
        Exceptional
    }
}
