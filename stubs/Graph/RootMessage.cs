// Stand-in for Util.Graph.RootMessage and MessageBody: the body of a Microsoft Graph "send chatMessage" request.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Util.Graph
{
    public class MessageBody
    {
        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }

    public class RootMessage
    {
        [JsonProperty("createdDateTime", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedDateTime { get; set; }

        [JsonProperty("deletedDateTime", NullValueHandling = NullValueHandling.Ignore)]
        public string DeletedDateTime { get; set; }

        [JsonProperty("from", NullValueHandling = NullValueHandling.Ignore)]
        public GraphIdentitySet From { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("importance")]
        public string Importance { get; set; }

        [JsonProperty("body")]
        public MessageBody Body { get; set; }

        [JsonProperty("attachments")]
        public List<GraphMessageAttachment> Attachments { get; set; }

        [JsonProperty("mentions")]
        public List<GraphMention> Mentions { get; set; }

        [JsonProperty("hostedContents")]
        public List<GraphHostedContent> HostedContents { get; set; }

        public long GetSize()
        {
            long size = Encoding.UTF8.GetByteCount(this.Body?.Content ?? string.Empty) + Encoding.UTF8.GetByteCount(this.Subject ?? string.Empty);
            if (this.Attachments != null)
            {
                size += this.Attachments.Sum(attachment => (long)Encoding.UTF8.GetByteCount(attachment.Content ?? string.Empty));
            }
            if (this.HostedContents != null)
            {
                size += this.HostedContents.Sum(hostedContent => (long)Encoding.UTF8.GetByteCount(hostedContent.ContentBytes ?? string.Empty));
            }
            return size;
        }
    }
}
