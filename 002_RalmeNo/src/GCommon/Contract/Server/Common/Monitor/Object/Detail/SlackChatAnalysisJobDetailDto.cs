/*
 * Per-chat analysis row on JobDetailDto, with int counts and text labels, plus file totals.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    public class SlackChatAnalysisJobDetailDto : JobDetailDto
    {
        public string ChatID { get; set; }
        public string User { get; set; }

        public int MembersCount { get; set; }
        public int ChatsCount { get; set; }
        public int MessagesCount { get; set; }
        public string IsExternalChat { get; set; }
        public string ChatType { get; set; }
        public string ChatTopic { get; set; }

        public int FileCount { get; set; }
        /// <summary>
        /// The file count is an int, but the size is a string.
        /// </summary>
        public string FileSize { get; set; }
    }
}
