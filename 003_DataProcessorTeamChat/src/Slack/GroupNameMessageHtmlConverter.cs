/*
 * Wraps a group-rename message's raw text in a div. The text is not converted from markdown and no
 * user-name pass runs. The MessageBase overload requires a GroupNameMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class GroupNameMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupNameMessage>
    {
        public HtmlTag Convert(GroupNameMessage obj)
        {
            HtmlTag groupNameMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // A null Text appends nothing, which leaves the div empty.
            strBuilder.Append(obj.Text);

            groupNameMessageTag.Value = strBuilder.ToString();

            return groupNameMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is GroupNameMessage, "Input should be GroupNameMessage");
            return this.Convert(obj as GroupNameMessage);
        }
    }
}
