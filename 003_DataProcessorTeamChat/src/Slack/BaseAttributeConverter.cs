/*
 * Base for the block converters. It holds the Slack service they pass on when rendering nested
 * parts, and it resolves a Slack user id to the display name used in output, preferring the mapped
 * destination user's name when one exists.
 */
using Util.Graph;
using Util.SlackOfflineAPI.Objects;
using Json=Newtonsoft.Json.JsonConvert;
namespace Data.Processor.TeamChat.Slack
{
    public class BaseAttributeConverter : SlackBaseConverter
    {
        public virtual Data.Wrapper.SlackChat.SCService SlackService { get; set; }

        public virtual string GetDestDisplayName(string sourceUserId)
        {
            SlackUserInfo slackUser = new SlackUserUtility(SlackService).GetUser(sourceUserId, null);
            string displayName = slackUser.DisplayName;
            Data.Wrapper.OperationResponse<Util.Graph.User> destUser = TCUserMappingHandler.Instance.GetSCMappedUser<Data.Wrapper.TeamChat.TCErrorCode>(SlackService.SlackChatService, slackUser.UserId);
            // The mapped name replaces the Slack name only when the mapping call did not fail and
            // returned a non-empty display name.
            if (destUser.Result != Data.Wrapper.OperationResult.Fail
                && !string.IsNullOrEmpty(destUser.DataObject.DisplayName))
            {
                displayName = destUser.DataObject.DisplayName;

                // The guest suffix is added only when the mapped user has a principal name and is
                // reported as a guest.
                if (destUser.DataObject.UserPrincipalName != null
                 && destUser.DataObject.IsGuestUser())
                {
                    displayName += " (Guest)";
                }
            }

            // Only a null name falls back to the raw id; an empty Slack display name is returned
            // as is.
            return displayName ?? sourceUserId;
        }

        public RalmeNo.GCommon.AveLogger _logger = RalmeNo.GCommon.AveLogger.GetInstance(typeof(TopicMessageMessageConverter));
    }
}
