/*
 * Settable data holder for IOperationResult, pairing an outcome status and error details with
 * message-format arguments and an untyped extension object.
 */
using RalmeNo.GCommon.Contract.ErrorCode;
using System;

namespace Data.Processor.TeamChat.Slack
{
    public class CommonResult : IOperationResult
    {
        public Status Status { get; set; }

        public Operation Operation { get; set; }

        public object Extention { get; set; }

        public string Message { get; set; }

        public Exception Exception { get; set; }

        public ErrorCode ErrorCode { get; set; }

        public string[] MessageArgs { get; set; }
    }
}
