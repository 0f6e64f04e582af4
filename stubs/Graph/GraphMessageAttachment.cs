// Stand-in for Util.Graph.GraphMessageAttachment: the Microsoft Graph chatMessageAttachment.
using Newtonsoft.Json;

namespace Util.Graph
{
    public class GraphMessageAttachment
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        [JsonProperty("contentUrl")]
        public string ContentUrl { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("thumbnailUrl")]
        public string ThumbnaiUrl { get; set; }
    }
}
