// Stand-in for Util.Graph.Chat and ChatType: the Microsoft Graph chat resource.
using System;
using System.Collections.Generic;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json;

namespace Util.Graph
{
    [JsonConverter(typeof(GraphEnumConverter))]
    public enum ChatType
    {
        OneOnOne = 0,
        Group = 1,
        Private = Group,
        Meeting = 2,
        UnknownFutureValue = 3,
    }

    public class Chat
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("chatType")]
        public ChatType? ChatType { get; set; }

        [JsonProperty("createdDateTime")]
        public DateTimeOffset? CreatedDateTime { get; set; }

        [JsonProperty("members")]
        public List<TeamUser> Members { get; set; }
    }
}
