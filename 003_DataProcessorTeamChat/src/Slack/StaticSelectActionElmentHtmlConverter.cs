/*
 * Renders a static select as a span holding a form: the placeholder's HTML comes first, then a
 * select with one option for each entry, whose text comes from ToHtml with the SlackService. A
 * null placeholder or option text leaves that spot empty, and Options is enumerated directly, so
 * it has to be non-null.
 */
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class StaticSelectActionElmentHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<StaticSelectActionElment>
    {
        public HtmlTag Convert(StaticSelectActionElment obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<form>" + obj.Placeholder?.ToHtml(this.SlackService) + "<select>");
            foreach (Option option in obj.Options)
            {
                stringBuilder.Append("<option>" + option.Text?.ToHtml(this.SlackService) + "</option>");
            }
            stringBuilder.Append("</select></form>");
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is StaticSelectActionElment, "Input should be StaticSelectActionElment");

            return this.Convert(obj as StaticSelectActionElment);
        }
    }
}
