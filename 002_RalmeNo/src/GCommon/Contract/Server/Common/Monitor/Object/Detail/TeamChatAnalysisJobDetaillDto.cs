/*
 * Per-chat analysis row on JobDetailDto, with int counts, text labels and tab details.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    public class TeamChatAnalysisJobDetaillDto : JobDetailDto
    {

        public string ChatID { get; set; }
        public string User { get; set; }

        public int MembersCount { get; set; }
        public int ChatsCount { get; set; }
        public int MessagesCount { get; set; }
        public string IsExternalChat { get; set; }
        public string ChatType { get; set; }
        public string ChatTopic { get; set; }

        /// <summary>
        /// Held as text rather than bool, like IsExternalChat.
        /// </summary>
        public string Exist { get; set; }
        public int TabCount { get; set; }
        public string TabName { get; set; }
    }
}
