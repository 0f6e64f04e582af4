/*
 * Renders a channel-archive event as a div whose body is the string returned by the shared
 * UserReplace helper. The helper receives the event's UserId and raw text. The MessageBase
 * overload requires a ChannelArchiveMessage and forwards it.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelArchiveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelArchiveMessage>
    {
        public IResolver<User> UserResolver { get; set; }
        public HtmlTag Convert(ChannelArchiveMessage obj)
        {
            HtmlTag channelArchiveMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // The helper is obtained for this converter's SlackService, and its return value
            // becomes the div body with no further changes.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            channelArchiveMessageTag.Value = strBuilder.ToString();

            return channelArchiveMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelArchiveMessage, "Input should be ChannnelArchiveMessage");
            return this.Convert(obj as ChannelArchiveMessage);
        }
    }
}
