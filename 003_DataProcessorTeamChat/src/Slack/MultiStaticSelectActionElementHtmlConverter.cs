/*
 * Renders a multi static select element as an empty div, so none of its options or selections are
 * output. The Element overload checks the type with CodeContract.Require, then delegates.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class MultiStaticSelectActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<MultiStaticSelectActionElement>
    {
        public HtmlTag Convert(MultiStaticSelectActionElement obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is MultiStaticSelectActionElement, "Input should be MultiStaticSelectActionElement");
            return Convert(obj as MultiStaticSelectActionElement);
        }
    }
}
