/*
 * Renders an input block as a div wrapping a GET form that holds the element's HTML, then the
 * label's HTML, then a plain text input; a null element or label adds nothing.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class InputBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<InputBlock>
    {
        public HtmlTag Convert(InputBlock obj)
        {
            HtmlTag result = HtmlTag.Div("");
            StringBuilder sb = new StringBuilder();
            sb.Append(obj.Element?.ToHtml(SlackService)).Append(obj.Label?.ToHtml(SlackService)); ;
            result.Value = "<form method = \"get\" >" + sb.ToString() + " <input type = \"text\"></input></form >";
            return result;
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is InputBlock, "Input should be InputBlock");

            return Convert(obj as InputBlock);
        }
    }
}
