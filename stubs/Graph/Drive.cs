// Stand-in for Util.Graph.Drive: the Microsoft Graph drive resource (a user's OneDrive).
using Newtonsoft.Json;

namespace Util.Graph
{
    public class Drive
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("webUrl")]
        public string WebUrl { get; set; }
    }
}
