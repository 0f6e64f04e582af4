// Stands in for the Teams wrapper's converted-message model (Data.Wrapper.TeamChat.ConversationItem, ConversationTopic, ConversationReply, ConversationHtml, FileTabEntity, IMessageConvert, ConversationFormatCommon, TCPluginContextExtension).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Data.Processor;
using Newtonsoft.Json;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Wrapper.TeamChat
{
    public interface IMessageConvert<T1, T2>
    {
        T2 Convert(T1 source);
    }

    public interface IMessageConvert<T1, T2, T3>
    {
        T3 Convert(T1 source, T2 parameter);
    }

    public class TCPluginContextExtension : ContextExtension
    {
        public TCObjectLevel CurrentItemsType { get; set; }
    }

    public class FileTabEntity
    {
        [JsonProperty("objectUrl")]
        public string ObjectUrl { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("docId")]
        public string DocId { get; set; }

        [JsonProperty("driveId")]
        public string DriveId { get; set; }
    }

    public class ConversationItem : IDisposable
    {
        private readonly TimeZoneInfo timeZone;

        private readonly string dateTimeFormat;

        private List<GraphHostedContent> hostedContents = new List<GraphHostedContent>();

        private List<ConversationItem> replies = new List<ConversationItem>();

        public ConversationItem(TimeZoneInfo timeZone, string dateTimeFormat)
        {
            this.timeZone = timeZone ?? TimeZoneInfo.Utc;
            this.dateTimeFormat = dateTimeFormat;
        }

        // For a descriptor that still holds the zone's id: an unknown id falls back to UTC.
        public string Id { get; set; }

        public string Body { get; set; }

        public string OriginalMessage { get; set; }

        public string PostedBy { get; set; }

        public string PostedById { get; set; }

        public string PostByType { get; set; }

        public string PostedTime { get; set; }

        public string PostTimeTicks { get; set; }

        public string ModifiedTime { get; set; }

        public string ModifyTimeTicks { get; set; }

        public string SrcLastEditedTime { get; set; }

        public string SrcLastModifiedTime { get; set; }

        public string SrcDeletedTime { get; set; }

        public string Important { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsEdited { get; set; }

        public bool IsSingleEmoji { get; set; }

        public bool isUnspported { get; set; }

        public long Size { get; set; }

        public ConcurrentDictionary<string, GraphMessageAttachment> Attachments { get; } = new ConcurrentDictionary<string, GraphMessageAttachment>();

        public List<GraphHostedContent> HostedContents
        {
            get
            {
                return hostedContents;
            }
            set
            {
                hostedContents = value ?? new List<GraphHostedContent>();
            }
        }

        public List<GraphMention> Mentions { get; set; } = new List<GraphMention>();

        public List<string> ReplaceIds { get; } = new List<string>();

        public List<INeedReplacedObject> ReplacedObjects { get; } = new List<INeedReplacedObject>();

        public List<ConversationItem> Replies
        {
            get
            {
                return replies;
            }
            set
            {
                replies = value ?? new List<ConversationItem>();
            }
        }

        public ReplyDto ReplyToId { get; set; }

        public string ToChatString(string headerFormat, bool withBody, bool isReply)
        {
            string header = string.Format(CultureInfo.InvariantCulture, headerFormat, WebUtility.HtmlEncode(PostedBy ?? string.Empty), FormatTime(PostedTime) + (IsEdited ? " (edited)" : string.Empty));
            return withBody ? header + Body : header;
        }

        public string ToHtmlStringForSlack(bool isReply)
        {
            string item = "<div class=\"message\"><div class=\"header\"><b>" + WebUtility.HtmlEncode(PostedBy ?? string.Empty) + "</b> <span class=\"time\">" + FormatTime(PostedTime) + "</span></div><div class=\"body\">" + Body + "</div>";
            foreach (ConversationItem reply in Replies)
            {
                item += "<div class=\"reply\">" + reply.ToHtmlStringForSlack(true) + "</div>";
            }
            return item + "</div>";
        }

        public string FormatTime(string time)
        {
            if (string.IsNullOrEmpty(time))
            {
                return string.Empty;
            }
            DateTime utc = time.ToUniversalTime();
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), timeZone).ToString(string.IsNullOrEmpty(dateTimeFormat) ? "yyyy-MM-dd HH:mm" : dateTimeFormat, CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            Attachments.Clear();
            HostedContents.Clear();
        }
    }

    public class ConversationTopic : ConversationItem
    {
        public ConversationTopic(TimeZoneInfo timeZone, string dateTimeFormat) : base(timeZone, dateTimeFormat)
        {
        }

        public string Subject { get; set; }

        public bool IsReply { get; set; }
    }

    public class ConversationReply : ConversationTopic
    {
        public ConversationReply(TimeZoneInfo timeZone, string dateTimeFormat) : base(timeZone, dateTimeFormat)
        {
        }

        public List<ConversationItem> ReplyToMessage { get; set; } = new List<ConversationItem>();
    }

    public class ConversationHtml : ConversationTopic
    {
        public ConversationHtml(TimeZoneInfo timeZone, string dateTimeFormat) : base(timeZone, dateTimeFormat)
        {
        }

        public Dictionary<string, string> AttachmentLink { get; } = new Dictionary<string, string>();
    }

    public static class ConversationFormatCommon
    {
        private const string IconBaseUrl = "https://res-1.cdn.office.net/files/fabric-cdn-prod_20230815.002/assets/item-types/20/";

        private static readonly Dictionary<string, string> iconNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "doc", "docx" }, { "docx", "docx" }, { "xls", "xlsx" }, { "xlsx", "xlsx" }, { "csv", "xlsx" },
            { "ppt", "pptx" }, { "pptx", "pptx" }, { "pdf", "pdf" }, { "txt", "txt" }, { "zip", "zip" },
            { "png", "photo" }, { "jpg", "photo" }, { "jpeg", "photo" }, { "gif", "photo" }, { "bmp", "photo" },
            { "mp4", "video" }, { "mov", "video" }, { "mp3", "audio" }, { "wav", "audio" }, { "one", "one" }, { "vsdx", "vsdx" }
        };

        public static string GetIconUrl(string fileType)
        {
            string extension = (fileType ?? string.Empty).TrimStart('.');
            if (extension.Contains('.'))
            {
                extension = Path.GetExtension(extension).TrimStart('.');
            }
            return IconBaseUrl + (iconNames.TryGetValue(extension, out string icon) ? icon : "genericfile") + ".svg";
        }
    }
}
