/*
 * Renders an access-denied notice as a div whose body is what UserReplace returns for the
 * message's UserId and text. The MessageBase overload requires an EkmAccessDeniedMessage before
 * forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class EKMAccessDeniedMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<EkmAccessDeniedMessage>
    {
        public HtmlTag Convert(EkmAccessDeniedMessage obj)
        {
            HtmlTag ekmAccessDeniedMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Both the sender ID and the raw text go to the helper, and its result is used as it
            // is, without markdown conversion.
            var userName = UserReplace.GetInstance(this.SlackService).ReplaceUserName(obj.UserId, obj.Text);

            strBuilder.Append(userName);

            ekmAccessDeniedMessageTag.Value = strBuilder.ToString();

            return ekmAccessDeniedMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is EkmAccessDeniedMessage, "Input should be EkmAccessDeniedMessage");
            return this.Convert(obj as EkmAccessDeniedMessage);
        }
    }
}
