/*
 * Renders a checkbox action element as a form that holds one unchecked checkbox and label per
 * option. Each option's label text is converted with the inherited SlackService.
 */
using System;
using System.Text;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class CheckBoxesActionElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<CheckBoxesActionElement>
    {
        public HtmlTag Convert(CheckBoxesActionElement obj)
        {
            // Temp, because send message with slack can't work well.
            HtmlTag htmlTag = HtmlTag.Div("");
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<form method=\"get\">");
            // A null or empty Options list skips the loop and leaves an empty form.
            if (obj.Options?.Count > 0)
            {
                foreach (Option option in obj.Options)
                {
                    // A null option or null option text adds an empty label next to its checkbox,
                    // so the checkbox count still matches the option count.
                    stringBuilder.Append("<label>" + "<input type=\"checkbox\"/>" + option?.Text?.ToHtml(this.SlackService) + "</label><br />");
                }
            }
            stringBuilder.Append("</form>");
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is CheckBoxesActionElement, "Input should be CheckBoxesActionElement");
            return Convert(obj as CheckBoxesActionElement);
        }
    }
}
