/*
 * Renders a group-join event as a div holding its text converted from mrkdwn to HTML with the
 * converter's SlackService. The MessageBase overload requires a GroupJoinMessage before
 * forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class GroupJoinMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupJoinMessage>
    {
        public HtmlTag Convert(GroupJoinMessage obj)
        {
            HtmlTag groupJoinMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Unlike the channel-join converter, the sender ID is not passed to UserReplace; only
            // Text is used.
            strBuilder.Append(new MarkdownText() { Text = obj.Text, Type = @"mrkdwn" }?.ToHtml(this.SlackService));

            groupJoinMessageTag.Value = strBuilder.ToString();

            return groupJoinMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is GroupJoinMessage, "Input should be GroupJoinMessage");
            return this.Convert(obj as GroupJoinMessage);
        }
    }
}
