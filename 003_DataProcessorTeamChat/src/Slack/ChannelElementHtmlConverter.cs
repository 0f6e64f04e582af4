/*
 * Renders a channel mention as "#name" in a fixed color. The name comes from the optional
 * Resolver, then the element's fallback name, then the raw channel id. The Element overload checks
 * the type and delegates here.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ChannelElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<ChannelElement>
    {
        public IResolver<Conversation> Resolver { get; set; }

        public HtmlTag Convert(ChannelElement obj)
        {
            // A null element, which also results from a failed "as" cast in the Element overload,
            // gives an empty tag.
            if (obj == null)
                return HtmlTag.Empty();

            // Worked example: with no Resolver and FallbackName "general", the result is
            // "#general". If FallbackName is also empty, a ChannelId of "C1" gives "#C1".
            var channelInfo = Resolver?.Resolve(obj.ChannelId);

            var channelName = channelInfo?.Name;
            if (string.IsNullOrEmpty(channelName))
                channelName = obj.FallbackName;
            if (string.IsNullOrEmpty(channelName))
                channelName = obj.ChannelId;


            return HtmlTag.Span("#" + channelName, "color:#6264a7;");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ChannelElement, "The input element should be a channel element.");
            return Convert(obj as ChannelElement);
        }
    }
}
