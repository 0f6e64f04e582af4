// Stands in for the Teams wrapper's directory cache base (Data.Wrapper.Teams.GlobalCache) and its credential (TCCredential, CredentialType).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalmeNo.GCommon.Contract.SharePointBrowser;
using Util.Graph;

namespace Data.Wrapper.Teams
{
    public enum CredentialType
    {
        Password = 0,
        Certificate = 1
    }

    public class TCCredential
    {
        public CredentialType CredentialType { get; set; } = CredentialType.Certificate;

        public AveAzureCloudInstance AADEnvironment { get; set; } = AveAzureCloudInstance.AzurePublic;
    }

    public abstract class GlobalCache
    {
        public abstract IReadOnlyList<User> Users { get; }

        public User FindUser(string idOrName)
        {
            return FindUsers(idOrName, UserProperty.None).FirstOrDefault();
        }

        public List<User> FindUsers(string value, UserProperty property)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new List<User>();
            }
            switch (property)
            {
                case UserProperty.DisplayName:
                    return Users.Where(user => string.Equals(user.DisplayName, value, StringComparison.OrdinalIgnoreCase)).ToList();
                case UserProperty.Email:
                    return Users.Where(user => string.Equals(user.Mail, value, StringComparison.OrdinalIgnoreCase) || string.Equals(user.UserPrincipalName, value, StringComparison.OrdinalIgnoreCase)).ToList();
                case UserProperty.MailNickName:
                    return Users.Where(user => string.Equals(user.MailNickname, value, StringComparison.OrdinalIgnoreCase)).ToList();
                default:
                    List<User> byId = Users.Where(user => string.Equals(user.Id, value, StringComparison.OrdinalIgnoreCase)).ToList();
                    return byId.Count > 0 ? byId : FindUsers(value, UserProperty.Email);
            }
        }

        public Task<User> GetSingleUserAsync(string id, UserProperty property = UserProperty.None)
        {
            return Task.FromResult(FindUser(id));
        }
    }
}
