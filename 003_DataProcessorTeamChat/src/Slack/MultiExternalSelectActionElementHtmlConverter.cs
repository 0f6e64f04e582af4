/*
 * Renders a multi external select element as an empty div, so none of its options or selections
 * are output. The Element overload checks the type with CodeContract.Require, then delegates.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class MultiExternalSelectActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<MultiExternalSelectActionElement>
    {
        public HtmlTag Convert(MultiExternalSelectActionElement obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is MultiExternalSelectActionElement, "Input should be MultiExternalSelectActionElement");
            return Convert(obj as MultiExternalSelectActionElement);
        }
    }
}
