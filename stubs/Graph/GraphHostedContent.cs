// Stand-in for Util.Graph.GraphHostedContent: the Microsoft Graph chatMessageHostedContent.
using Newtonsoft.Json;

namespace Util.Graph
{
    public class GraphHostedContent
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("@microsoft.graph.temporaryId")]
        public string TemporaryId { get; set; }

        [JsonProperty("contentBytes")]
        public string ContentBytes { get; set; }

        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        [JsonProperty("spUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string SPUrl { get; set; }
    }
}
