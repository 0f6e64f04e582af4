/*
 * Renders a group-leave event as a div whose body is what UserReplace returns for the event's
 * UserId and raw text. The MessageBase overload requires a GroupLeaveMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class GroupLeaveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupLeaveMessage>
    {
        public HtmlTag Convert(GroupLeaveMessage obj)
        {
            HtmlTag groupLeaveMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // The helper's result is used as it is, without markdown conversion, unlike the
            // group-join converter.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            groupLeaveMessageTag.Value = strBuilder.ToString();

            return groupLeaveMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is GroupLeaveMessage, "Input should be GroupLeaveMessage");
            return this.Convert(obj as GroupLeaveMessage);
        }
    }
}
