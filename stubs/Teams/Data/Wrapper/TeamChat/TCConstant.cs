// Stands in for Data.Wrapper.TeamChat.TCConstant, TCErrorCode and TCSettingSchema: constants, error codes and setting keys of the Teams wrapper.
using System;
using System.Collections.Generic;

namespace Data.Wrapper.TeamChat
{
    public static class TCConstant
    {
        public const string ReferenceContentType = "reference";
        public const string AdaptiveCardContentType = "application/vnd.microsoft.card.adaptive";
        public const int NormalEmojiSize = 20;
        public const int BigEmojiSize = 30;
        public const string DeletedTopicMessageFormat = "<i>This message has been deleted.</i>";
        public const string FormerUser = "Former User";
        public const string HostedContentFolder = "Microsoft Teams Chat Hosted Contents";
        public const string FileLinkFormat = "<a href=\"{0}\" title=\"{1}\">{1}</a>";
        public const string HtmlFilePreview = "<div class=\"file\"><img src=\"IconUrl\" width=\"20\" height=\"20\"/><a href=\"fileUrl\">fileName</a><br/><img src=\"fileUrl\" style=\"max-width:400px\"/></div>";
        public const string HtmlFileLink = "<div class=\"file\"><img src=\"IconUrl\" width=\"20\" height=\"20\"/><a href=\"fileUrl\">fileName</a></div>";
        public const string TeamTabAppUrl = "https://graph.microsoft.com/v1.0/appCatalogs/teamsApps/{0}";
        public const string TeamTabWebUrl = "https://teams.microsoft.com/l/entity/{0}";
        public const string TeamTabRemoveUrl = "https://teams.microsoft.com/l/entity/{0}/remove";
        public const string UserGraphEndpoint = "https://graph.microsoft.com/v1.0/users('{0}')";
        public const string VisibleHistoryStartDateTimeMinTime = "0001-01-01T00:00:00Z";
        public const string SlackReplyMessage = "Replied in a thread";
        public const string SlackReplyVirtualMessage = "Replied in a thread whose first message is not available";
        public const string MessageLinkFormat = "https://teams.microsoft.com/l/message/{0}/{1}";
        public const string SlackReplyVirtualRootId = "0";
        public const string GoogleReplyMessage = "Quoted a message";
        public const string GoogleReplyVirtualMessage = "The quoted message is not available.";
        public const string FormerApp = "Former App";
        public const string ArchivedChatFileFolder = "Archived Chat Files";
        public const int MaxOneDriveUrlLength = 400;

        public static class ConversationPostFormat
        {
            public const string LinkFormat = "<a href=\"{0}\" title=\"{0}\" target=\"_blank\" rel=\"noreferrer noopener\">{1}</a>";
            public const string GifFormat = "<div><img src=\"{0}\" alt=\"GIF\" style=\"max-width:300px\"/></div>";
            public const string ImageBodyFormat = "<img src=\"../hostedContents/{0}/$value\" height=\"{1}\" width=\"{2}\" alt=\"{3}\" style=\"vertical-align:bottom\"/>";
            public const string FileInReplyFormat = "[File: {0}]";
            public const string GifInReplyFormat = "[GIF]";
            public const string MentionPlaceHolderFormat = "@{0}";
            public const string DefaultPreviewImageContentType = "image/png";
            public static readonly IReadOnlyCollection<string> PreviewAbleImageContentTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "image/png", "image/jpeg", "image/jpg", "image/gif", "image/bmp" };

            public static class Google
            {
                public const string CardTitleFormat = "<div><b>{0}</b></div>";
                public const string CardSubTitleFormat = "<div>{0}</div>";
            }
        }
    }

    public class TCErrorCode : ErrorCodeCenter
    {
        public static readonly ErrorCodeCenter TCMissingSAUser = new ErrorCodeCenter("TC-1001", "The migration account is not a member of the destination chat.", "TC_MissingSAUser");
        public static readonly ErrorCodeCenter TCUserMysiteNotFound = new ErrorCodeCenter("TC-1002", "The OneDrive of the chat user is not found.", "TC_UserMysiteNotFound");
        public static readonly ErrorCodeCenter PinnedMessageNotMigrate = new ErrorCodeCenter("TC-1003", "The pinned message has not been migrated.", "TC_PinnedMessageNotMigrate");
        public static readonly ErrorCodeCenter SCExportDataFormatInvalid = new ErrorCodeCenter("TC-1004", "The Slack export folder has no users or conversations file.", "SC_ExportDataFormatInvalid");
        public static readonly ErrorCodeCenter FileCannotDownload = new ErrorCodeCenter("TC-1005", "The file cannot be downloaded.", "TC_FileCannotDownload");
        public static readonly ErrorCodeCenter ChatNotFound = new ErrorCodeCenter("TC-1006", "The chat is not found in the tenant.", "TC_ChatNotFound");
        public static readonly ErrorCodeCenter UnsupportedWrite = new ErrorCodeCenter("TC-1008", "This object cannot be written to a tenant.", "TC_UnsupportedWrite");
    }

    public static class TCSettingSchema
    {
        public const string TenantFolder = "TenantFolder";
        public const string ScopeUser = "ScopeUser";
        public const string SourceCustomDelegateAppId = "SourceCustomDelegateAppId";
        public const string AdditionalAzureApplicationIdsForDestination = "AdditionalAzureApplicationIdsForDestination";
        public const string AdditionalAzureApplicationIdsForSource = "AdditionalAzureApplicationIdsForSource";
    }
}
