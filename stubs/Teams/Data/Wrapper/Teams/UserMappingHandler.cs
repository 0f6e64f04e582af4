// Stands in for Data.Wrapper.Teams.UserMappingHandler and its user extensions: maps source users to destination users by the policy's user and domain mappings and resolving rules, over the tenants' users.json.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Data.Processor.Message;
using Data.Processor.Utility;
using Data.Wrapper.TeamChat;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.GCommon.Utility;
using Util.Graph;
using Util.SlackOfflineAPI;

namespace Data.Wrapper.Teams
{
    public class UserMappingHandler
    {
        private static readonly Lazy<UserMappingHandler> srcUserMappingInstance = new Lazy<UserMappingHandler>(CreateFromJobPolicy);

        private readonly ConcurrentDictionary<string, TeamUser> externalUsers = new ConcurrentDictionary<string, TeamUser>(StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, TeamUser> placeholderUsers = new ConcurrentDictionary<string, TeamUser>(StringComparer.OrdinalIgnoreCase);

        // The job-wide handler the Google Chat plug-ins use, built from the copy policy of the running job.
        public static UserMappingHandler SrcUserMappingInstance
        {
            get
            {
                return srcUserMappingInstance.Value;
            }
        }

        protected List<UserProperty> UserResolvingRules { get; } = new List<UserProperty>();

        protected Dictionary<string, string> UserMapping { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        protected Dictionary<string, string> DomainMapping { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        protected string DefaultUser { get; set; }

        public GlobalCache SrcCache { get; private set; }

        public GlobalCache DstCache { get; private set; }

        public void SetUp(GlobalCache cache, DataRole role)
        {
            if (role == DataRole.Source)
            {
                SrcCache = cache;
            }
            else
            {
                DstCache = cache;
            }
        }

        public virtual OperationResponse<User> GetTargetMappingUser<TErrorCode>(string srcId, bool isSecurity = false)
        {
            User source = SrcCache?.FindUser(srcId);
            if (source == null)
            {
                return new OperationResponse<User>(new User { Id = srcId }, ErrorCodeCenter.SourceUserNotFound);
            }
            OperationResponse<User> mapped = MapUser(source.Id, new[] { source.UserPrincipalName, source.Mail, source.Id }, source.DisplayName, source.MailNickname);
            if (mapped.Result == OperationResult.Success)
            {
                EnsureSiteUser(mapped.DataObject);
            }
            return mapped;
        }

        // As SharePoint's EnsureUser gives a site user: the claims login and a principal id that stays the same between runs; the file plug-ins set authors and permissions from them.
        private static void EnsureSiteUser(User user)
        {
            if (string.IsNullOrEmpty(user.LoginName))
            {
                user.LoginName = "i:0#.f|membership|" + user.UserPrincipalName;
                user.SID = BitConverter.ToInt32(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(user.LoginName.ToLowerInvariant())), 0) & int.MaxValue;
            }
        }

        public virtual OperationResponse<User> GetTargetMappingUserForExternalUser<TErrorCode>(string srcId, string upn)
        {
            return MapUser(srcId, new[] { upn, srcId }, null, null);
        }

        public OperationResponse<Tuple<User, string>> GetSCTargetMappingUser<TErrorCode>(SlackChatService scService, string sourceUserId, string sourceUserEmail = "", bool isSecurity = false)
        {
            Util.SlackOfflineAPI.Objects.User slackUser = string.IsNullOrEmpty(sourceUserId) ? null : scService.GetUserById(sourceUserId).GetAwaiter().GetResult();
            string email = string.IsNullOrEmpty(sourceUserEmail) ? slackUser?.Profile?.Email : sourceUserEmail;
            if (slackUser == null && string.IsNullOrEmpty(email))
            {
                return new OperationResponse<Tuple<User, string>>(Tuple.Create(new User(), sourceUserId), ErrorCodeCenter.SourceUserNotFound);
            }
            OperationResponse<User> mapped = MapUser(sourceUserId, new[] { email, sourceUserId }, slackUser?.Profile?.RealName ?? slackUser?.RealName, slackUser?.Name);
            if (isSecurity && mapped.Result == OperationResult.Success)
            {
                EnsureSiteUser(mapped.DataObject);
            }
            // A user that maps to no one comes back as a user without an id, as callers read Item1.Id before the result.
            OperationResponse<Tuple<User, string>> response = new OperationResponse<Tuple<User, string>>(Tuple.Create(mapped.Result == OperationResult.Success ? mapped.DataObject : new User(), sourceUserId));
            if (mapped.Result != OperationResult.Success)
            {
                response = new OperationResponse<Tuple<User, string>>(response.DataObject, mapped.Error);
            }
            return response;
        }

        public OperationResponse<User> EnsureDestUser<TErrorCode>(string userPrincipalName, bool throwIfMultiple = false)
        {
            List<User> users = DstCache?.FindUsers(userPrincipalName, UserProperty.None) ?? new List<User>();
            if (users.Count == 1)
            {
                return new OperationResponse<User>(users[0]);
            }
            return new OperationResponse<User>(new User(), users.Count > 1 ? ErrorCodeCenter.MatchMultipleUser : ErrorCodeCenter.UserOrGroupNotFound);
        }

        // The policy's default user, for a source user that maps to no one.
        public OperationResponse<User> EnsureDefaultUser(string srcId)
        {
            if (string.IsNullOrEmpty(DefaultUser))
            {
                return new OperationResponse<User>(new User { Id = srcId }, ErrorCodeCenter.UserOrGroupNotFound);
            }
            return EnsureDestUser<ErrorCodeCenter>(DefaultUser);
        }

        // One placeholder per source principal name: a null placeholder only looks the name up, otherwise the first one cached wins.
        public TeamUser AddOrGetPlaceHolderFromCache(string userPrincipalName, TeamUser placeholder)
        {
            if (string.IsNullOrEmpty(userPrincipalName))
            {
                return placeholder;
            }
            if (placeholder == null)
            {
                return placeholderUsers.TryGetValue(userPrincipalName, out TeamUser cached) ? cached : null;
            }
            return placeholderUsers.GetOrAdd(userPrincipalName, placeholder);
        }

        public void AddExternalUserCache(TeamUser member)
        {
            if (!string.IsNullOrEmpty(member?.UserId))
            {
                externalUsers[member.UserId] = member;
            }
        }

        public TeamUser IsExternalUser(string userId)
        {
            return userId != null && externalUsers.TryGetValue(userId, out TeamUser member) ? member : null;
        }

        public bool InUserMapping(string email)
        {
            return !string.IsNullOrEmpty(email) && UserMapping != null && UserMapping.ContainsKey(email);
        }

        public bool IsInUsermapping(string sourceUserId)
        {
            User source = SrcCache?.FindUser(sourceUserId);
            return new[] { sourceUserId, source?.UserPrincipalName, source?.Mail }.Any(InUserMapping);
        }

        private OperationResponse<User> MapUser(string srcId, IEnumerable<string> names, string displayName, string mailNickname)
        {
            List<string> keys = names.Where(name => !string.IsNullOrEmpty(name)).ToList();
            string mappedName = keys.Select(name => UserMapping != null && UserMapping.TryGetValue(name, out string target) ? target : null).FirstOrDefault(target => target != null);
            if (mappedName != null)
            {
                return Single(srcId, DstCache.FindUsers(mappedName, UserProperty.None));
            }
            List<UserProperty> rules = UserResolvingRules.Count > 0 ? UserResolvingRules : new List<UserProperty> { UserProperty.Email };
            foreach (UserProperty rule in rules)
            {
                List<User> found;
                switch (rule)
                {
                    case UserProperty.DisplayName:
                        found = DstCache.FindUsers(displayName, UserProperty.DisplayName);
                        break;
                    case UserProperty.MailNickName:
                        found = DstCache.FindUsers(mailNickname ?? keys.FirstOrDefault()?.Split('@')[0], UserProperty.MailNickName);
                        break;
                    default:
                        found = keys.Where(key => key.Contains('@')).Select(ReplaceMappedDomain).SelectMany(key => DstCache.FindUsers(key, UserProperty.Email)).Distinct().ToList();
                        break;
                }
                if (found.Count > 0)
                {
                    return Single(srcId, found);
                }
            }
            return new OperationResponse<User>(new User { Id = srcId }, ErrorCodeCenter.UserOrGroupNotFound);
        }

        private string ReplaceMappedDomain(string name)
        {
            int at = name.LastIndexOf('@');
            string domain = name.Substring(at + 1);
            return DomainMapping != null && DomainMapping.TryGetValue(domain, out string target) ? name.Substring(0, at + 1) + target : name;
        }

        private static UserMappingHandler CreateFromJobPolicy()
        {
            CopyPolicy policy = Resolver.Default.Resolve<MigrationMessage>().sassMassage.ParseObject<CopyRequestMessage>().Policy;
            UserMappingHandler handler = new UserMappingHandler();
            handler.UserResolvingRules.AddRange(policy.UserResolvingRules.Select(rule => rule == UserResolvingRule.MatchingBySourceUpn ? UserProperty.Email : (rule == UserResolvingRule.MatchingBySourceDisplayName ? UserProperty.DisplayName : UserProperty.MailNickName)));
            handler.UserMapping = ToDictionary(policy.UserMapping);
            handler.DomainMapping = ToDictionary(policy.DomainMapping);
            handler.DefaultUser = policy.UserMapping?.DefaultUser;
            return handler;
        }

        private static Dictionary<string, string> ToDictionary(MappingList mapping)
        {
            Dictionary<string, string> items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (MappingItem item in mapping?.Items ?? new List<MappingItem>())
            {
                items[item.SourceValue] = item.DestinationValue;
            }
            return items;
        }

        private static OperationResponse<User> Single(string srcId, List<User> found)
        {
            if (found.Count == 1)
            {
                return new OperationResponse<User>(found[0]);
            }
            return new OperationResponse<User>(new User { Id = srcId }, found.Count > 1 ? ErrorCodeCenter.MatchMultipleUser : ErrorCodeCenter.UserOrGroupNotFound);
        }
    }

    public static class UserExtensions
    {
        public static TeamUser ConvertToTeamUser(this User user)
        {
            return new TeamUser
            {
                UserId = user.Id,
                DisplayName = user.DisplayName,
                Email = user.Mail ?? user.UserPrincipalName,
                UserPrincipalName = user.UserPrincipalName,
                UserDatBinding = string.Format(TCConstant.UserGraphEndpoint, user.Id),
                Roles = new List<string> { "owner" }
            };
        }

        public static bool IsExternalUser(this User user, UserMappingHandler handler)
        {
            return user?.Id != null && handler.IsExternalUser(user.Id) != null;
        }

        public static string GetViewDisplayName(this User user, UserMappingHandler handler)
        {
            string name = user.DisplayName ?? user.UserPrincipalName ?? TCConstant.FormerUser;
            return user.IsGuestUser() || user.IsExternalUser(handler) ? name + " (Guest)" : name;
        }
    }
}
