/*
 * Wraps a posting-permissions notice in a div that holds its raw text. The MessageBase overload
 * requires a ChannelPostingPermissionsMessage before forwarding.
 */
using System;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class ChannelPostingPermissionsMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ChannelPostingPermissionsMessage>
    {
        public HtmlTag Convert(ChannelPostingPermissionsMessage obj)
        {
            // The text goes straight into HtmlTag.Div, with no markdown conversion and no
            // user-name pass.
            return HtmlTag.Div(obj.Text);
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is ChannelPostingPermissionsMessage, "Input should be ChannelPostingPermissionMessage");
            return this.Convert(obj as ChannelPostingPermissionsMessage);
        }
    }
}
