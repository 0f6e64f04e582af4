// Stand-in for Util.Graph.GraphMention: the Microsoft Graph chatMessageMention.
using Newtonsoft.Json;

namespace Util.Graph
{
    public class GraphMention
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("mentionText")]
        public string MentionText { get; set; }

        [JsonProperty("mentioned")]
        public GraphIdentitySet Mentioned { get; set; }
    }
}
