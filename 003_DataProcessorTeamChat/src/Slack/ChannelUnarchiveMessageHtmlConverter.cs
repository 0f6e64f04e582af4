/*
 * Renders a channel-unarchive event as a div whose body is what UserReplace returns for the
 * event's UserId and text. The MessageBase overload requires a ChannelUnarchiveMessage before
 * forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelUnarchiveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelUnarchiveMessage>
    {
        public HtmlTag Convert(ChannelUnarchiveMessage obj)
        {
            HtmlTag channelUnarchiveMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelUnarchiveMessageTag.Value = strBuilder.ToString();

            return channelUnarchiveMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelUnarchiveMessage, "Input shouldbe ChannelUnarchiveMessage");
            return this.Convert(obj as ChannelUnarchiveMessage);
        }
    }
}
