/*
 * Renders a context block as a div holding the HTML of its elements in order, or an empty tag when
 * the block or its element list is null. The Block overload checks the subtype first.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ContextBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<ContextBlock>
    {
        public HtmlTag Convert(ContextBlock obj)
        {

            if (obj?.Elements == null)
            {
                return HtmlTag.Empty();
            }

            HtmlTag result = HtmlTag.Div("");
            StringBuilder sb = new StringBuilder();
            foreach (var element in obj.Elements)
            {
                sb.Append(element.ToHtml(SlackService));
            }

            result.Value = sb.ToString();
            return result;
        }

        public HtmlTag Convert(Block obj)
        {
            // Any other block type, or null, throws with this message.
            CodeContract.Require(obj is ContextBlock, "Input should be ContextBlock");

            return Convert(obj as ContextBlock);
        }
    }
}
