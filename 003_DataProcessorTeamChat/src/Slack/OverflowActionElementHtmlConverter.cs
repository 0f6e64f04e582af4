/*
 * Renders an overflow element as HtmlTag.Empty(), ignoring all of its content. The Element
 * overload checks the type with CodeContract.Require before the cast.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class OverflowActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<OverflowActionElement>
    {
        public HtmlTag Convert(OverflowActionElement obj)
        {
            return HtmlTag.Empty();
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is OverflowActionElement, "Input should be OverflowActionElement");
            return Convert(obj as OverflowActionElement);
        }
    }
}
