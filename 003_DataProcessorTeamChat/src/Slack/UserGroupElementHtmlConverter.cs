/*
 * Renders a user group mention as a span in a fixed purple-blue color, with a space after the
 * HTML-encoded name. The name comes from the injected Resolver when it returns a non-empty Name;
 * otherwise it is FallbackName, or the group ID if that is empty.
 */
using System;
using System.Net;
using Util.SlackOfflineAPI.Objects;
using RalmeNo.GCommon;

namespace Data.Processor.TeamChat.Slack
{
    internal class UserGroupElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<UserGroupElement>
    {
        static AveLogger _logger = AveLogger.GetInstance(typeof(UserGroupElementHtmlConverter));
        public IResolver<Usergroup> Resolver { get; set; }

        public HtmlTag Convert(UserGroupElement obj)
        {
            var userGroupName = obj.FallbackName;
            if (string.IsNullOrEmpty(userGroupName))
            {
                userGroupName = obj.UserGroupId;
            }

            // When the Resolver throws, the exception is logged as a warning and the fallback name
            // is kept. A null Resolver skips the lookup.
            try
            {
                var userGroup = this.Resolver?.Resolve(obj.UserGroupId);
                var tempUserGroupName = userGroup?.Name;
                if (!string.IsNullOrEmpty(tempUserGroupName))
                {
                    userGroupName = tempUserGroupName;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn($"Failed to find the user group object with ID[{obj.UserGroupId}]. Exception:{ex}");
            }
            return HtmlTag.Span($"{WebUtility.HtmlEncode(userGroupName)} ", "color:#6264a7;");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is UserGroupElement, "the input element should be an UserGroupElement");

            return this.Convert(obj as UserGroupElement);
        }
    }
}
