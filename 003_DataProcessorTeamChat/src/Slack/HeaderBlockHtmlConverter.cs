/*
 * Renders a header block as a div holding an h3 with the block's text rendered through the Slack
 * service; a null text yields an empty h3.
 */
using System;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class HeaderBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<HeaderBlock>
    {
        public HtmlTag Convert(HeaderBlock obj)
        {
            return HtmlTag.Div($"<h3>{obj.Text?.ToHtml(SlackService)}</h3>");
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is HeaderBlock, "Input should be HeaderBlock");

            return Convert(obj as HeaderBlock);
        }
    }
}
