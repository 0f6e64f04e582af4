/*
 * Shows an element as its JSON from Utils.ToJson, in a span for the typed overload and in a div
 * for the Element overload, which does no type check.
 */
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class UnkownElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<UnkownElement>
    {
        public HtmlTag Convert(UnkownElement obj)
        {
            return HtmlTag.Span($"{Utils.ToJson(obj)}");

        }

        public HtmlTag Convert(Element obj)
        {
            return HtmlTag.Div($"{Utils.ToJson(obj)}");
        }
    }
}
