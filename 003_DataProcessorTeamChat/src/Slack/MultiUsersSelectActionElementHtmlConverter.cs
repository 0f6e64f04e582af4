/*
 * Renders a multi users select element as an empty div, so none of its options or chosen users are
 * output. The Element overload checks the type with CodeContract.Require, then delegates.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class MultiUsersSelectActionElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<MultiUsersSelectActionElement>
    {
        public HtmlTag Convert(MultiUsersSelectActionElement obj)
        {
            return HtmlTag.Div("");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is MultiUsersSelectActionElement, "Input should be MultiUsersSelectActionElement");
            return Convert(obj as MultiUsersSelectActionElement);
        }
    }
}
