/*
 * Renders a rich-text block by concatenating the HTML of its elements and skipping null ones. It
 * returns an empty tag when the block or its element list is null, and the Block overload rejects
 * any other subtype with an exception.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class RichTextBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<RichTextBlock>
    {
        public HtmlTag Convert(RichTextBlock obj)
        {

            if (obj?.Elements == null)
            {
                return HtmlTag.Empty();
            }

            // This uses a span rather than the div the other container converters use, so the rich
            // text renders inline.
            HtmlTag result = HtmlTag.Span("");
            StringBuilder sb = new StringBuilder();
            foreach (var element in obj.Elements)
            {
                sb.Append(element?.ToHtml(SlackService));
            }

            result.Value = sb.ToString();
            return result;
        }

        public HtmlTag Convert(Util.SlackOfflineAPI.Objects.Block obj)
        {
            CodeContract.Require(obj is RichTextBlock, "The input object should be richtext bock.");

            return Convert(obj as RichTextBlock);
        }
    }
}
