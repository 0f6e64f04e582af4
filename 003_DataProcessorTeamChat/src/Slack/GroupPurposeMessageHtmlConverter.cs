/*
 * Renders a group-purpose change as a div holding its text converted from mrkdwn to HTML with the
 * converter's SlackService. The MessageBase overload requires a GroupPurposeMessage before
 * forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class GroupPurposeMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupPurposeMessage>
    {
        public HtmlTag Convert(GroupPurposeMessage obj)
        {
            HtmlTag groupPurposeMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Only Text is used, unlike the channel-purpose converter, which passes the sender ID
            // to UserReplace.
            strBuilder.Append(new MarkdownText() { Text = obj.Text, Type = @"mrkdwn" }?.ToHtml(this.SlackService));

            groupPurposeMessageTag.Value = strBuilder.ToString();

            return groupPurposeMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is GroupPurposeMessage, "Input should be GroupPurposeMessage");
            return this.Convert(obj as GroupPurposeMessage);
        }
    }
}
