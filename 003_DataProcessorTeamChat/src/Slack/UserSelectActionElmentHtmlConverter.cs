/*
 * Renders a user picker as a span holding a select whose single hidden option shows the
 * placeholder's HTML, rendered with the SlackService. A null placeholder leaves that option empty,
 * and the Element overload checks the type before forwarding.
 */
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class UserSelectActionElmentHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<UserSelectActionElment>
    {
        public HtmlTag Convert(UserSelectActionElment obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<select>");
            stringBuilder.Append("<option style=\"display: none\">" + obj.Placeholder?.ToHtml(this.SlackService) + "</option>");
            stringBuilder.Append("</select>");
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is UserSelectActionElment, "Input should be UserSelectActionElment");

            return this.Convert(obj as UserSelectActionElment);
        }
    }
}
