/*
 * Renders a mrkdwn element by passing its raw text to the SlackMarkdown instance for this
 * converter's SlackService. The resulting HTML becomes a span's value. The Element overload
 * requires a MarkDownElment before casting.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using Data.Wrapper.SlackChat;

namespace Data.Processor.TeamChat.Slack
{
    class MarkDownElmentHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<MarkDownElment>
    {
        public HtmlTag Convert(MarkDownElment obj)
        {
            var tag = HtmlTag.Span("", "");
            tag.Value = SlackMarkdown.Instance(SlackService).ToHtml(obj.Text);
            return tag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is MarkDownElment, "Input should be MarkDownElement");
            return Convert(obj as MarkDownElment);
        }
    }
}
