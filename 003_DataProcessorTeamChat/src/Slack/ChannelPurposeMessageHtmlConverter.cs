/*
 * Renders a channel-purpose change as a div whose body is what UserReplace returns for the event's
 * UserId and text. The MessageBase overload requires a ChannelPurposeMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelPurposeMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelPurposeMessage>
    {
        public HtmlTag Convert(ChannelPurposeMessage obj)
        {
            HtmlTag channelPurposeMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelPurposeMessageTag.Value = strBuilder.ToString();

            return channelPurposeMessageTag;
        }


        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelPurposeMessage, "Input should be ChannelPurposeMessage");
            return this.Convert(obj as ChannelPurposeMessage);
        }
    }
}
