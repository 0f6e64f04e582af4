/*
 * Per-chat analysis row on JobDetailDto: counts are ints, while labels and flags are text, plus a
 * comment and a group member count.
 */
using System.Xml.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    public class GoogleChatAnalysisJobDetaillDto : JobDetailDto
    {
        public string ChatID { get; set; }
        public string User { get; set; }

        public int MembersCount { get; set; }
        public int ChatsCount { get; set; }
        public int MessagesCount { get; set; }
        /// <summary>
        /// Stored as text, not bool, so readers compare strings.
        /// </summary>
        public string IsExternalChat { get; set; }
        public string ChatType { get; set; }
        public string ChatTopic { get; set; }
        public string Comment { get; set; }
        public int GroupMemberCount { get; set; }
    }
}
