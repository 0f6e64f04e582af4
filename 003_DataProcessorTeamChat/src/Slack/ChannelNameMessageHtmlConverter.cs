/*
 * Renders a channel-rename event as a div whose body is what UserReplace returns for the event's
 * UserId and text. The MessageBase overload requires a ChannelNameMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelNameMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelNameMessage>
    {
        public HtmlTag Convert(ChannelNameMessage obj)
        {
            HtmlTag channelNameMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelNameMessageTag.Value = strBuilder.ToString();

            return channelNameMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelNameMessage, "Input should be ChannelNameMessage");
            return this.Convert(obj as ChannelNameMessage);
        }
    }
}
