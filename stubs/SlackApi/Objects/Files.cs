// Stands in for the Slack export file and attachment objects of Util.SlackOfflineAPI.Objects, read with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Util.SlackOfflineAPI.Objects
{
    public interface IEmailFile
    {
        List<MailUser> From { get; }

        List<MailUser> To { get; }

        List<MailUser> Cc { get; }

        string Subject { get; }

        string Created { get; }
    }

    public class MailUser
    {
        [JsonProperty("original")]
        public string Original { get; set; }
    }

    public class EmailAttachment
    {
        [JsonProperty("filename")]
        public string FileName { get; set; }

        [JsonProperty("size")]
        public int Size { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }

    public class File : IEmailFile
    {
        private string formatName;

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("user_team")]
        public string TeamID { get; set; }

        [JsonProperty("created")]
        public string Created { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("filetype")]
        public string FileType { get; set; }

        [JsonProperty("pretty_type")]
        public string PrettyType { get; set; }

        [JsonProperty("mode")]
        public string Mode { get; set; }

        [JsonProperty("file_access")]
        public string FileAccess { get; set; }

        [JsonProperty("is_external")]
        public bool IsExternal { get; set; }

        [JsonProperty("external_url")]
        public string ExternalUrl { get; set; }

        [JsonProperty("user")]
        public string UserId { get; set; }

        [JsonIgnore]
        public string User
        {
            get { return this.UserId; }
            set { this.UserId = value; }
        }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("last_editor")]
        public string LastEditor { get; set; }

        [JsonProperty("size")]
        public int Size { get; set; }

        [JsonProperty("original_w")]
        public int? OriginalW { get; set; }

        [JsonProperty("original_h")]
        public int? OriginalH { get; set; }

        [JsonProperty("permalink")]
        public string Permalink { get; set; }

        [JsonProperty("permalink_public")]
        public string PermalinkPublic { get; set; }

        [JsonProperty("url_private")]
        public string UrlPrivate { get; set; }

        [JsonProperty("url_private_download")]
        public string UrlPrivateDownload { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("from")]
        public List<MailUser> From { get; set; }

        [JsonProperty("to")]
        public List<MailUser> To { get; set; }

        [JsonProperty("cc")]
        public List<MailUser> Cc { get; set; }

        [JsonProperty("attachments")]
        public List<EmailAttachment> Attachments { get; set; }

        [JsonProperty("original_attachment_count")]
        public int OriginalAttachmentCount { get; set; }

        [JsonIgnore]
        public DateTime CreatedTime
        {
            get { return Utils.ToDateTime(this.Created).GetValueOrDefault(); }
        }

        [JsonIgnore]
        public string FormatName
        {
            get { return this.formatName ?? this.Name ?? string.Empty; }
            set { this.formatName = value; }
        }

        public bool IsDeleted()
        {
            return "tombstone".Eq(this.Mode);
        }

        // A file kept by a third-party service: the export has a link to it, not its content.
        public bool IsArchivedFile()
        {
            return this.IsExternal || "external".Eq(this.Mode);
        }

        public bool IsAccessDeniedFile()
        {
            return "access_denied".Eq(this.FileAccess);
        }

        public bool IsNotFoundFile()
        {
            return "file_not_found".Eq(this.FileAccess);
        }

        public bool IsHiddenByLimit()
        {
            return "hidden_by_limit".Eq(this.Mode);
        }

        public bool IsPost()
        {
            return "post".Eq(this.Mode) || "space".Eq(this.Mode) || "post".Eq(this.FileType) || "space".Eq(this.FileType);
        }

        public bool IsCanvas()
        {
            return "canvas".Eq(this.Mode) || "quip".Eq(this.Mode) || "canvas".Eq(this.FileType) || "quip".Eq(this.FileType);
        }
    }

    public class AttachmentField
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("short")]
        public bool Short { get; set; }
    }

    public class AttachmentMessageBlocks
    {
        [JsonProperty("message")]
        public AttachmentBlocksMessage Messages { get; set; }
    }

    public class AttachmentBlocksMessage
    {
        [JsonProperty("blocks")]
        public List<Block> blocks { get; set; }
    }

    public class Attachment
    {
        [JsonProperty("original_url")]
        public string OriginalUrl { get; set; }

        [JsonProperty("from_url")]
        public string FromUrl { get; set; }

        [JsonProperty("ts")]
        public string Timestamp { get; set; }

        [JsonProperty("channel_id")]
        public string ChannelId { get; set; }

        [JsonProperty("client_msg_id")]
        public string ClientMsgId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("title_link")]
        public string TitleLink { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("pretext")]
        public string PreText { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("footer")]
        public string Footer { get; set; }

        [JsonProperty("footer_icon")]
        public string FooterIcon { get; set; }

        [JsonProperty("author_id")]
        public string AuthorId { get; set; }

        [JsonProperty("author_name")]
        public string AuthorName { get; set; }

        [JsonProperty("author_link")]
        public string AuthorLink { get; set; }

        [JsonProperty("author_subname")]
        public string AuthorSubName { get; set; }

        [JsonProperty("service_name")]
        public string ServiceName { get; set; }

        [JsonProperty("file_id")]
        public string FileId { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("image_width")]
        public string ImageWidth { get; set; }

        [JsonProperty("image_height")]
        public string ImageHeight { get; set; }

        [JsonProperty("fields")]
        public List<AttachmentField> Fields { get; set; }

        [JsonProperty("files")]
        public List<File> Files { get; set; }

        [JsonProperty("message_blocks")]
        public List<AttachmentMessageBlocks> Blocks { get; set; }
    }
}
