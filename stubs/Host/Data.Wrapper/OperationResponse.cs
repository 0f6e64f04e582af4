// Stand-in for the wrapper core's operation results (Data.Wrapper.OperationResponse, OperationResult, ErrorCodeCenter).
using System;

namespace Data.Wrapper
{
    public enum OperationResult
    {
        Success = 0,
        Succeed = Success,
        Succeeded = Success,
        Failed = 1,
        Fail = Failed,
        Error = Failed,
        NotMapped = Failed,
        Warning = 2
    }

    public class ErrorCodeCenter
    {
        public static readonly ErrorCodeCenter ScopeUserNotFound = new ErrorCodeCenter("TC-0001", "The scope user is not found.", "TC_ScopeUserNotFound");
        public static readonly ErrorCodeCenter ScopeUserMappingConflict = new ErrorCodeCenter("TC-0002", "The source user is mapped to another destination user than the one chosen.", "TC_ScopeUserMappingConflict");
        public static readonly ErrorCodeCenter ScopeUserMappingFailed = new ErrorCodeCenter("TC-0003", "The source user could not be mapped to a destination user.", "TC_ScopeUserMappingFailed");
        public static readonly ErrorCodeCenter MatchMultipleChatUser = new ErrorCodeCenter("TC-0004", "More than one destination user matches the chat user.", "TC_MatchMultipleChatUser");
        public static readonly ErrorCodeCenter MatchMultipleUser = new ErrorCodeCenter("TC-0005", "More than one destination user matches the source user.", "TC_MatchMultipleUser");
        public static readonly ErrorCodeCenter UserOrGroupNotFound = new ErrorCodeCenter("TC-0006", "The user or group does not exist.", "TC_UserNotExist");
        public static readonly ErrorCodeCenter SourceUserNotFound = new ErrorCodeCenter("TC-0007", "The source member is not found.", "TC_SourceMemberNotFound");
        public static readonly ErrorCodeCenter UnexpectedError = new ErrorCodeCenter("TC-0099", "An unexpected error occurred.", "TC_UnexpectedError");

        public ErrorCodeCenter()
        {
        }

        public ErrorCodeCenter(string code, string comment, string commentKey, params string[] commentArgs)
        {
            Code = code;
            Comment = comment;
            CommentKey = commentKey;
            CommentArgs = commentArgs == null || commentArgs.Length == 0 ? null : commentArgs;
        }

        public string Code { get; set; }

        public string Comment { get; set; }

        public string CommentKey { get; set; }

        public string[] CommentArgs { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", Code, Comment);
        }
    }

    public class OperationResponse
    {
        public OperationResponse()
        {
            Result = OperationResult.Success;
        }

        public OperationResponse(ErrorCodeCenter error)
        {
            SetError(error);
        }

        public OperationResult Result { get; set; }

        public ErrorCodeCenter Error { get; set; }

        public string ErrorCode { get; set; }

        public string Message { get; set; }

        public string MessageKey { get; set; }

        public string[] MessageArgs { get; set; }

        public string Code
        {
            get { return ErrorCode; }
            set { ErrorCode = value; }
        }

        public string Comment
        {
            get { return Message; }
            set { Message = value; }
        }

        public string CommentKey
        {
            get { return MessageKey; }
            set { MessageKey = value; }
        }

        public virtual object GetData()
        {
            return null;
        }

        protected void SetError(ErrorCodeCenter error)
        {
            Result = OperationResult.Failed;
            Error = error ?? ErrorCodeCenter.UnexpectedError;
            ErrorCode = Error.Code;
            Message = Error.Comment;
            MessageKey = Error.CommentKey ?? string.Empty;
            MessageArgs = Error.CommentArgs;
        }

        public override string ToString()
        {
            return Result == OperationResult.Success ? Result.ToString() : string.Format("{0}: {1} {2}", Result, ErrorCode, Message);
        }
    }

    public class OperationResponse<T> : OperationResponse
    {
        public OperationResponse()
        {
        }

        public OperationResponse(T dataObject)
        {
            DataObject = dataObject;
        }

        public OperationResponse(T dataObject, ErrorCodeCenter error) : base(error)
        {
            DataObject = dataObject;
        }

        public T DataObject { get; set; }

        public override object GetData()
        {
            return DataObject;
        }
    }

    public class OperationResponseException : Exception
    {
        public OperationResponseException(OperationResponse response) : base(response?.Message ?? "The operation failed.")
        {
            Response = response;
        }

        public OperationResponse Response { get; private set; }
    }
}
