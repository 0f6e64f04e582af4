/*
 * Renders a channel-leave event as a div whose body is what UserReplace returns for the event's
 * UserId and text. The MessageBase overload requires a ChannelLeaveMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelLeaveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelLeaveMessage>
    {
        public HtmlTag Convert(ChannelLeaveMessage obj)
        {
            HtmlTag channelLeaveMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelLeaveMessageTag.Value = strBuilder.ToString();

            return channelLeaveMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelLeaveMessage, "Input should be ChannelLeaceMessage");
            return this.Convert(obj as ChannelLeaveMessage);
        }
    }
}
