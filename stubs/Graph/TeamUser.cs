// Stand-in for Data.Wrapper.TeamChat.TeamUser: a Graph conversationMember (aadUserConversationMember) of a chat.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Data.Wrapper.TeamChat
{
    public class TeamUser
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("roles")]
        public List<string> Roles { get; set; }

        [JsonProperty("visibleHistoryStartDateTime")]
        public string VisibleHistoryStartDateTime { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("tenantId")]
        public string TenantId { get; set; }

        [JsonProperty("userPrincipalName")]
        public string UserPrincipalName { get; set; }

        [JsonProperty("user@odata.bind")]
        public string UserDatBinding { get; set; }
    }
}
