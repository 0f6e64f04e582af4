/*
 * Wraps a group-topic message's raw text in a div. The text is not converted from markdown and no
 * user-name pass runs. The MessageBase overload requires a GroupTopicMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class GroupTopicMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupTopicMessage>
    {
        public HtmlTag Convert(GroupTopicMessage obj)
        {
            HtmlTag groupTopicMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // A null Text appends nothing, which leaves the div empty.
            strBuilder.Append(obj.Text);

            groupTopicMessageTag.Value = strBuilder.ToString();

            return groupTopicMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is GroupTopicMessage, "Input should be GroupTopicMessage");
            return this.Convert(obj as GroupTopicMessage);
        }
    }
}
