/*
 * Renders radio buttons as a div holding a form with a label and a radio input for each option,
 * each followed by a line break. Option text comes from its own ToHtml with the SlackService, and
 * a null option text leaves that label empty.
 */
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class RadioButtonsActionElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<RadioButtonsActionElement>
    {
        public HtmlTag Convert(RadioButtonsActionElement obj)
        {
            HtmlTag htmlTag = HtmlTag.Div();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<form>");
            // Options is enumerated directly, so it has to be non-null.
            foreach (Option option in obj.Options)
            {
                stringBuilder.Append("<label>" + option.Text?.ToHtml(this.SlackService) + "<input type =\"radio\"><br />");
            }
            stringBuilder.Append("</form>");
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is RadioButtonsActionElement, "Input should be RadioButtonsActionElement");

            return this.Convert(obj as RadioButtonsActionElement);
        }
    }
}
