/*
 * Renders any TeamElement as a fixed green placeholder div and ignores the element's content. The
 * Element overload checks the type before forwarding.
 */
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class TeamElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<TeamElement>
    {
        public HtmlTag Convert(TeamElement obj)
        {
            return HtmlTag.Div("<font color=green>This is a TeamElement</font>");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is TeamElement, "Input should be TeamElement");

            return this.Convert(obj as TeamElement);
        }
    }
}
