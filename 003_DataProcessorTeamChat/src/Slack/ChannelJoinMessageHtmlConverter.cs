/*
 * Renders a channel-join event as a div whose body is what UserReplace returns for the event's
 * UserId and text. The MessageBase overload requires a ChannelJoinMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelJoinMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelJoinMessage>
    {
        public HtmlTag Convert(ChannelJoinMessage obj)
        {
            HtmlTag channelJoinMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelJoinMessageTag.Value = strBuilder.ToString();

            return channelJoinMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelJoinMessage, "Input should be ChannelJoinMessage");
            return this.Convert(obj as ChannelJoinMessage);
        }
    }
}
