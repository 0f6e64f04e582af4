/*
 * Renders a broadcast element as a span of its Range text in a fixed color; the Element overload
 * checks the runtime type with CodeContract.Require, then casts and hands off to the typed
 * overload.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class BroadCastElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<BroadCastElement>
    {
        public HtmlTag Convert(BroadCastElement obj)
        {
            return HtmlTag.Span(obj.Range, "color:#6264a7;");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is BroadCastElement, "Input should be BroadCastElement");
            return Convert(obj as BroadCastElement);
        }
    }
}
