/*
 * Wraps a file-comment message's raw text in a div. The text is not converted from markdown and no
 * user-name pass runs. The MessageBase overload requires a FileCommentMessage before forwarding.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class FileCommentMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<FileCommentMessage>
    {
        public HtmlTag Convert(FileCommentMessage obj)
        {
            HtmlTag fileMentionMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // A null Text appends nothing, which leaves the div empty.
            strBuilder.Append(obj.Text);

            fileMentionMessageTag.Value = strBuilder.ToString();

            return fileMentionMessageTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is FileCommentMessage, "Input should be FileCommentMessage");
            return this.Convert(obj as FileCommentMessage);
        }
    }
}
