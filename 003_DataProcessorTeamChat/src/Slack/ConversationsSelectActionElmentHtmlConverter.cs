/*
 * Renders a conversations-select action element as an empty div, so the control produces no
 * visible output. The Element overload checks the type and delegates here.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ConversationsSelectActionElmentHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<ConversationsSelectActionElment>
    {
        public HtmlTag Convert(ConversationsSelectActionElment obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ConversationsSelectActionElment, "Input should be ConversationsSelectActionElment");
            return Convert(obj as ConversationsSelectActionElment);
        }
    }
}
