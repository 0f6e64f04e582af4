/*
 * Renders a channel-topic change as a div whose body is what UserReplace returns for the event's
 * UserId and text. The MessageBase overload requires a ChannelTopicMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelTopicMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelTopicMessage>
    {
        public HtmlTag Convert(ChannelTopicMessage obj)
        {
            HtmlTag channelTopicMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelTopicMessageTag.Value = strBuilder.ToString();

            return channelTopicMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelTopicMessage, "Input should be ChannelTopicMessage");
            return this.Convert(obj as ChannelTopicMessage);
        }
    }
}
