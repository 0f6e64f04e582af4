// Stands in for the Slack post file content of Util.SlackOfflineAPI.Objects: the JSON body of a "post" or "space" file, read with Newtonsoft.Json.
using Newtonsoft.Json;

namespace Util.SlackOfflineAPI.Objects
{
    public class PostContent
    {
        [JsonProperty("full")]
        public string Full { get; set; }

        [JsonProperty("preview")]
        public string Preview { get; set; }
    }
}
