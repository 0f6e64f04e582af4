/*
 * Renders a divider block as a div containing a horizontal rule; no field of the block is read, so
 * every DividerBlock yields the same markup.
 */
using System;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class DividerBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<DividerBlock>
    {
        public HtmlTag Convert(DividerBlock obj)
        {
            return HtmlTag.Div(@"<hr />");
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is DividerBlock, "Input should be DividerBlock");

            return Convert(obj as DividerBlock);
        }
    }
}
