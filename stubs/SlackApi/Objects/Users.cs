// Stands in for the Slack export users and conversations of Util.SlackOfflineAPI.Objects (users.json, channels.json, groups.json, dms.json, mpims.json).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Util.SlackOfflineAPI.Objects
{
    public class UserProfile
    {
        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("display_name_normalized")]
        public string DisplayNameNormalized { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("real_name")]
        public string RealName { get; set; }

        [JsonProperty("real_name_normalized")]
        public string RealNameNormalized { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("bot_id")]
        public string BotId { get; set; }
    }

    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("team_id")]
        public string TeamId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("real_name")]
        public string RealName { get; set; }

        [JsonProperty("is_bot")]
        public bool IsBot { get; set; }

        [JsonProperty("profile")]
        public UserProfile Profile { get; set; } = new UserProfile();

        // A bot user, or an app user whose profile names its bot.
        [JsonIgnore]
        public bool IsBotV2
        {
            get { return this.IsBot || !string.IsNullOrEmpty(this.Profile?.BotId); }
        }
    }

    public class Bot
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class Usergroup
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class ConversationText
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    // A channel (channels.json), a private channel (groups.json) or a group direct message (mpims.json).
    public class Conversation
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("created")]
        public string Created { get; set; }

        [JsonProperty("members")]
        public List<string> Members { get; set; } = new List<string>();

        [JsonProperty("topic")]
        public ConversationText Topic { get; set; }
    }

    // A direct message between two users (dms.json).
    public class IM
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("created")]
        public string Created { get; set; }

        [JsonProperty("members")]
        public List<string> Members { get; set; } = new List<string>();
    }
}
