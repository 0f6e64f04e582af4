/*
 * Renders a channels-select action element as an empty div, so the select control produces no
 * visible output. The Element overload checks the type and delegates here.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ChannelsSelectActionElmentHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<ChannelsSelectActionElment>
    {
        public HtmlTag Convert(ChannelsSelectActionElment obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ChannelsSelectActionElment, "Input should be ChannelsSelectActionElment");
            return Convert(obj as ChannelsSelectActionElment);
        }
    }
}
