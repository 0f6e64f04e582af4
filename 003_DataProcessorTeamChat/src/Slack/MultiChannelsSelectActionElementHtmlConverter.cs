/*
 * Renders a multi channels select element as an empty div, so none of its options or selections
 * are output. The Element overload checks the type with CodeContract.Require and then delegates.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class MultiChannelsSelectActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<MultiChannelsSelectActionElement>
    {
        public HtmlTag Convert(MultiChannelsSelectActionElement obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is MultiChannelsSelectActionElement, "Input should be MultiChannelsSelectActionElement");
            return Convert(obj as MultiChannelsSelectActionElement);
        }
    }
}
