/*
 * Renders a private-group archive event as a div. It starts from the raw text and passes it
 * through UserReplace once for each member ID, so every member's ID can be replaced in the same
 * string. The MessageBase overload requires a GroupArchiveMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class GroupArchiveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupArchiveMessage>
    {
        public HtmlTag Convert(GroupArchiveMessage obj)
        {
            HtmlTag groupArchiveMessage = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(obj.Text);

            // With no member IDs, or a null list, the raw text is used as it is.
            if (obj.MemberIds?.Count > 0)
            {
                foreach (var id in obj.MemberIds)
                {
                    // Each pass takes the output of the previous one: for members A and B, the
                    // calls are ReplaceUserName(A, text), then ReplaceUserName(B, that result).
                    var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(id, strBuilder.ToString());

                    strBuilder.Clear().Append(userName);
                }
            }

            groupArchiveMessage.Value = strBuilder.ToString();

            return groupArchiveMessage;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is GroupArchiveMessage, "Input should be GroupArchiveMessage");
            return this.Convert(obj as GroupArchiveMessage);
        }
    }
}
