/*
 * Result contract carrying a Status, a message with its arguments, an error code and one extra
 * object.
 */
using RalmeNo.GCommon.Contract.ErrorCode;

namespace Data.Processor.TeamChat.Slack
{
    public interface IResult
    {
        Status Status { get; }

        string Message { get; }

        ErrorCode ErrorCode { get; }

        object Extention { get; }

        string[] MessageArgs { get; }
    }
}
