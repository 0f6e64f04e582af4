/*
 * Renders a multi conversations select element as an empty div, so none of its options or chosen
 * conversations appear. The Element overload checks the type with CodeContract.Require and then
 * delegates.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class MultiConversationsSelectActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<MultiConversationsSelectActionElement>
    {
        public HtmlTag Convert(MultiConversationsSelectActionElement obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is MultiConversationsSelectActionElement, "Input should be MultiConversationsSelectActionElement");
            return Convert(obj as MultiConversationsSelectActionElement);
        }
    }
}
