// Stands in for Data.Wrapper.TeamChat.TCObjectLevel (with its GetResource), TCDataType and MessagesCompleteType: the object levels of the Teams wrapper (aliases where the plug-in names one level twice).
using System.Globalization;
using Data.Wrapper.Resource;

namespace Data.Wrapper.TeamChat
{
    public static class TCObjectLevelExtensions
    {
        public static string GetResource(this TCObjectLevel level, CultureInfo cultureInfo)
        {
            return Resources.GetString("TCObjectLevel_" + level, cultureInfo) ?? level.ToString();
        }
    }

    public enum TCObjectLevel
    {
        Tenant = 0,
        ChatUser = 1,
        Msg = ChatUser,
        Chat = 2,
        Conversation = 3,
        Room = 4,
        Member = 5,
        Message = 6,
        ChatMsgs = Message,
        SlackMessage = 7,
        ChatPinMsgs = 8,
        ChatTab = 9,
        HtmlChat = 10,
        MessageHtml = 11,
        ChatFile = 12
    }

    public static class TCDataType
    {
        public const TCObjectLevel ChatUser = TCObjectLevel.ChatUser;
        public const TCObjectLevel ChatTab = TCObjectLevel.ChatTab;
        public const TCObjectLevel ConversationHtml = TCObjectLevel.MessageHtml;
        public const TCObjectLevel ChatMessageHTML = TCObjectLevel.MessageHtml;
        public const TCObjectLevel MESSAGE_HTML = TCObjectLevel.MessageHtml;
        public const TCObjectLevel Message = TCObjectLevel.Message;
        public const TCObjectLevel ChatMessage = TCObjectLevel.SlackMessage;
        public const TCObjectLevel SCChatMemberAll = TCObjectLevel.Member;
        public const TCObjectLevel ChatFile = TCObjectLevel.ChatFile;
    }

    public enum MessagesCompleteType
    {
        NoMessages = 0,
        Partial = 1,
        Completed = 2,
        Complete = Completed,
        Success = Completed,
        // Every message was handled, but some could not be posted.
        PartialSuccess = 3,
        HaveInvalidPost = PartialSuccess
    }
}
