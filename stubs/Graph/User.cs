// Stand-in for Util.Graph.User, UserProperty and UserExtensions.IsGuestUser: the Microsoft Graph user resource, with the SharePoint login fields the callers read.
using System;
using Newtonsoft.Json;

namespace Util.Graph
{
    public enum UserProperty
    {
        None = 0,
        DisplayName = 1,
        Email = 2,
        MailNickName = 3,
        UserFlag = 4,
        Full = 5,
    }

    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("mail")]
        public string Mail { get; set; }

        [JsonProperty("mailNickname")]
        public string MailNickname { get; set; }

        [JsonProperty("userPrincipalName")]
        public string UserPrincipalName { get; set; }

        [JsonProperty("userType")]
        public string UserType { get; set; }

        [JsonProperty("mySite")]
        public string MySiteUrl { get; set; }

        [JsonProperty("loginName")]
        public string LoginName { get; set; }

        [JsonProperty("sid")]
        public int SID { get; set; }

        [JsonProperty("isDomainGroup")]
        public bool IsDomainGroup { get; set; }
    }

    public static class UserExtensions
    {
        public static bool IsGuestUser(this User user)
        {
            if (user == null)
            {
                return false;
            }
            return string.Equals(user.UserType, "Guest", StringComparison.OrdinalIgnoreCase)
                || (user.UserPrincipalName?.Contains("#EXT#", StringComparison.OrdinalIgnoreCase) ?? false);
        }
    }
}
