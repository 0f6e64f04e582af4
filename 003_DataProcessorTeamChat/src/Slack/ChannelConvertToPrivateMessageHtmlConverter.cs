/*
 * Renders a channel-converted-to-private notice as a div holding the notice text converted from
 * mrkdwn to HTML with the converter's SlackService. The MessageBase overload requires a
 * ChannelConvertToPrivateMessage and then calls the typed Convert.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Channel convert to private method
    /// </summary>
    internal class ChannelConvertToPrivateMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelConvertToPrivateMessage>
    {
        /// <summary>
        /// Convert Method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(ChannelConvertToPrivateMessage obj)
        {
            HtmlTag channelConvertToPrivateMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Only the text is converted; the sender's ID plays no part here, unlike the join and
            // leave converters.
            strBuilder.Append(new MarkdownText() { Text = obj.Text, Type = @"mrkdwn" }?.ToHtml(this.SlackService));

            channelConvertToPrivateMessageTag.Value = strBuilder.ToString();

            return channelConvertToPrivateMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelConvertToPrivateMessage, "Input should be ChannelConvertToPrivate");
            return this.Convert(obj as ChannelConvertToPrivateMessage);
        }
    }
}
