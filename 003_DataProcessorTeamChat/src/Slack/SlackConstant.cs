/*
 * String constants for rendering Slack content as HTML and for building Teams file links.
 */
namespace Data.Processor.TeamChat.Slack
{
    public class SlackConstant
    {
        /// <summary>
        /// Unlike LinkColor, UserColor holds a full inline CSS declaration, including its trailing
        /// semicolon.
        /// </summary>
        public const string AllChannelMembers = "Users";
        public const string LinkColor = "";
        public const string UserColor = "color:#6264a7;";
        public const string ChannelHTMLConversation = "ChannelConversationHtml";
        /// <summary>
        /// For string.Format, {0} is the href, {1} the hover title and {2} the visible text. The
        /// black variant only adds a color rule.
        /// </summary>
        public const string LinkFormat = "<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>";
        public const string LinkFormatColorBlack = "<a style=\"text-decoration:none;color:black;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>";
        /// <summary>
        /// Takes six placeholders in order: file id, file type, object URL, base URL, thread id and
        /// group id. The USGov variant differs only in its host.
        /// </summary>
        public const string TeamsLinkFormat = "https://teams.microsoft.com/l/file/{0}?fileType={1}&objectUrl={2}&baseUrl={3}&serviceName=teams&threadId={4}&groupId={5}";
        public const string TeamsLinkFormatUSGov = "https://gov.teams.microsoft.us/l/file/{0}?fileType={1}&objectUrl={2}&baseUrl={3}&serviceName=teams&threadId={4}&groupId={5}";
    }
}
