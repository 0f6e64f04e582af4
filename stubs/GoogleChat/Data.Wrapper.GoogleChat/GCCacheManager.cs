// Stands in for the Google Chat wrapper's cache manager (GCService.CacheManager): messages of each space and Directory users, read once from the Google Chat folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalmeNo.GoogleMigration.GSuite.Admin;
using Util.Graph;

namespace Data.Wrapper.GoogleChat
{
    public class GCCacheManager
    {
        private readonly GCService service;

        private readonly ConcurrentDictionary<string, List<GCMessage>> messages = new ConcurrentDictionary<string, List<GCMessage>>(StringComparer.OrdinalIgnoreCase);

        public GCCacheManager(GCService service)
        {
            this.service = service;
        }

        public List<GCMessage> GetMessages(GCSpace space)
        {
            return messages.GetOrAdd(space.Id, key => service.ReadMessages(space));
        }

        public GCMessage GetMessage(GCSpace space, string messageId)
        {
            if (space == null || string.IsNullOrEmpty(messageId))
            {
                return null;
            }
            string shortId = GoogleChatStore.LastSegment(messageId);
            return GetMessages(space).FirstOrDefault(message => string.Equals(message.Id, messageId, StringComparison.OrdinalIgnoreCase))
                ?? GetMessages(space).FirstOrDefault(message => string.Equals(message.Name, shortId, StringComparison.OrdinalIgnoreCase));
        }

        public Task<object> GetSingleUserAsync(string userId, UserProperty property)
        {
            GoogleUser user = service.FindGoogleUser(userId);
            if (user == null && property == UserProperty.DisplayName && !string.IsNullOrEmpty(userId))
            {
                user = service.Store.Users.FirstOrDefault(candidate => string.Equals(candidate.DisplayName, userId, StringComparison.OrdinalIgnoreCase));
            }
            return Task.FromResult<object>(user == null ? null : GCChatUser.FromGoogleUser(user));
        }
    }
}
