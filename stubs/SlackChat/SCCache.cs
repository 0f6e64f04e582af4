// Stands in for the Slack wrapper's user cache (Data.Wrapper.SlackChat.SCCache): the export's users and the scope user as the chat user.
using System;
using System.Linq;
using System.Threading.Tasks;
using Util.Graph;
using User = Util.SlackOfflineAPI.Objects.User;

namespace Data.Wrapper.SlackChat
{
    public class SCCache
    {
        private readonly SCService service;

        public SCCache(SCService service)
        {
            this.service = service;
        }

        public SCChatUser ChatUser { get; set; }

        // By id, else by email, else by user name.
        public User FindUser(string idOrName)
        {
            if (string.IsNullOrEmpty(idOrName))
            {
                return null;
            }
            var users = service.SlackChatService.GetUsers();
            return users.FirstOrDefault(user => string.Equals(user.Id, idOrName, StringComparison.OrdinalIgnoreCase))
                ?? users.FirstOrDefault(user => string.Equals(user.Profile?.Email, idOrName, StringComparison.OrdinalIgnoreCase))
                ?? users.FirstOrDefault(user => string.Equals(user.Name, idOrName, StringComparison.OrdinalIgnoreCase));
        }

        public Task<User> GetSingleUserAsync(string id, UserProperty property = UserProperty.None)
        {
            return service.SlackChatService.GetUserById(id);
        }
    }
}
