// Stand-in for Util.Graph.GraphMessage, GraphMessageBody, ChatMessageBodyType and MessageImportance: the Microsoft Graph chatMessage resource.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Util.Graph
{
    [JsonConverter(typeof(GraphEnumConverter))]
    public enum MessageImportance
    {
        Normal = 0,
        normal = Normal,
        High = 1,
        high = High,
        Important = High,
        Urgent = 2,
        urgent = Urgent,
        UnknownFutureValue = 3,
    }

    public static class ChatMessageBodyType
    {
        public const string text = "text";
        public const string html = "html";
    }

    public class GraphMessageBody
    {
        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }

    public class GraphMessage
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("chatId")]
        public string ChatId { get; set; }

        [JsonProperty("createdDateTime")]
        public string CreatedDateTime { get; set; }

        [JsonProperty("lastModifiedDateTime")]
        public string LastModifiedDateTime { get; set; }

        [JsonProperty("lastEditedDateTime")]
        public string LastEditedDateTime { get; set; }

        [JsonProperty("deletedDateTime")]
        public string DeletedDateTime { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("importance")]
        public MessageImportance Importance { get; set; }

        [JsonProperty("from")]
        public GraphIdentitySet From { get; set; }

        [JsonProperty("body")]
        public GraphMessageBody Body { get; set; }

        [JsonProperty("attachments")]
        public List<GraphMessageAttachment> Attachments { get; set; }

        [JsonProperty("mentions")]
        public List<GraphMention> Mentions { get; set; }

        [JsonProperty("currentThreadLastedModifiedTime")]
        public string CurrentThreadLastedModifiedTime { get; set; }

        [JsonIgnore]
        public bool IsDeleted
        {
            get { return !string.IsNullOrEmpty(this.DeletedDateTime); }
        }

        [JsonIgnore]
        public DateTime CreateTime
        {
            get { return ParseTime(this.CreatedDateTime); }
        }

        [JsonIgnore]
        public DateTime LastModifiedTime
        {
            get { return ParseTime(string.IsNullOrEmpty(this.LastModifiedDateTime) ? this.CreatedDateTime : this.LastModifiedDateTime); }
        }

        public long GetSize()
        {
            long size = Encoding.UTF8.GetByteCount(this.Body?.Content ?? string.Empty) + Encoding.UTF8.GetByteCount(this.Subject ?? string.Empty);
            if (this.Attachments != null)
            {
                size += this.Attachments.Sum(attachment => (long)Encoding.UTF8.GetByteCount(attachment.Content ?? string.Empty));
            }
            return size;
        }

        private static DateTime ParseTime(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.MinValue;
            }
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
