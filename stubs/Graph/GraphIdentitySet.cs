// Stand-in for Util.Graph.GraphIdentitySet and its identities: the Microsoft Graph chatMessageFromIdentitySet / chatMessageMentionedIdentitySet.
using Newtonsoft.Json;

namespace Util.Graph
{
    public class GraphMessageIdentity
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }

    public class GraphMessageIdentityForUser : GraphMessageIdentity
    {
        [JsonProperty("userIdentityType")]
        public string UserIdentityType { get; set; }
    }

    public class GraphMessagIdentityForApp : GraphMessageIdentity
    {
        [JsonProperty("applicationIdentityType")]
        public string ApplicationIdentityType { get; set; }
    }

    public class GraphMessageIdentityForConversation : GraphMessageIdentity
    {
        [JsonProperty("conversationIdentityType")]
        public string ConversationIdentityType { get; set; }
    }

    public class GraphIdentitySet
    {
        [JsonProperty("application")]
        public GraphMessagIdentityForApp Application { get; set; }

        [JsonProperty("device")]
        public GraphMessageIdentity Device { get; set; }

        [JsonProperty("user")]
        public GraphMessageIdentityForUser User { get; set; }

        [JsonProperty("conversation")]
        public GraphMessageIdentityForConversation Conversation { get; set; }

        [JsonProperty("tag")]
        public GraphMessageIdentity Tag { get; set; }

        [JsonIgnore]
        public GraphMessageIdentity UnNullObject
        {
            get
            {
                GraphMessageIdentity identity = this.User;
                return identity ?? this.Application ?? this.Device ?? this.Conversation ?? this.Tag;
            }
        }
    }
}
