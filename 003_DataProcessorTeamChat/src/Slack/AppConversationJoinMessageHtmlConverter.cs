/*
 * Renders an app-joined-conversation message as a div holding the message text and, when an
 * inviter ID is present, " by " plus the inviter's HTML-encoded display name from the base
 * converter's GetDestDisplayName. The MessageBase overload checks the runtime type and forwards to
 * the typed overload.
 */
using System.Net;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class AppConversationJoinMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>
    {
        public HtmlTag Convert(AppConversationJoinMessage obj)
        {
            HtmlTag htmlTag = HtmlTag.Div();
            var text = new System.Text.StringBuilder();

            text.Append(obj.Text);
            // A null or empty inviter ID skips the suffix, so the div holds only the message text.
            if (!string.IsNullOrEmpty(obj.InviterId))
            {
                var inviterName = this.GetDestDisplayName(obj.InviterId);
                text.Append(" by " + WebUtility.HtmlEncode(inviterName));
            }

            htmlTag.Value = text.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is AppConversationJoinMessage, "Input shoule be AppConversationJoinMessage");

            return this.Convert(obj as AppConversationJoinMessage);
        }
    }
}
