/*
 * Renders an actions block as a div whose content is the HTML of each element in order, built with
 * this converter's Slack service. The Block overload checks the subtype and then delegates.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ActionsBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<ActionsBlock>
    {
        public HtmlTag Convert(ActionsBlock obj)
        {
            if (obj?.Elements == null)
            {
                return HtmlTag.Empty();
            }

            HtmlTag result = HtmlTag.Div("");
            StringBuilder sb = new StringBuilder();
            foreach (var element in obj.Elements)
            {
                // A null element is skipped by the null-conditional call, since appending a null
                // string adds nothing.
                sb.Append(element?.ToHtml(SlackService));
            }

            result.Value = sb.ToString();
            return result;
        }

        public HtmlTag Convert(Block obj)
        {
            // Any other block type, or null, throws with this message before conversion.
            CodeContract.Require(obj is ActionsBlock, "Input should be ActionsBlock");

            return Convert(obj as ActionsBlock);
        }
    }
}
