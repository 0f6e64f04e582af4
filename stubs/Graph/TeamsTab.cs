// Stand-in for Util.Graph.TeamsTab, TeamsApp, TeamsTabConfiguration and TeamTabCreationInfo: the Microsoft Graph teamsTab resource and its create request.
using Newtonsoft.Json;

namespace Util.Graph
{
    public class TeamsApp
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class TeamsTabConfiguration
    {
        [JsonProperty("entityId")]
        public string EntityId { get; set; }

        [JsonProperty("contentUrl")]
        public string ContentUrl { get; set; }

        [JsonProperty("websiteUrl")]
        public string WebsiteUrl { get; set; }

        [JsonProperty("removeUrl")]
        public string RemoveUrl { get; set; }
    }

    public class TeamsTab
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("webUrl")]
        public string WebUrl { get; set; }

        [JsonProperty("configuration")]
        public TeamsTabConfiguration Configuration { get; set; }

        [JsonProperty("teamsApp")]
        public TeamsApp TeamsApp { get; set; }

        [JsonProperty("teamsAppId")]
        public string TeamsAppId { get; set; }
    }

    public class TeamTabCreationInfo
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("teamsApp@odata.bind")]
        public string TeamsAppId { get; set; }

        [JsonProperty("configuration")]
        public TeamsTabConfiguration Configuration { get; set; }
    }
}
