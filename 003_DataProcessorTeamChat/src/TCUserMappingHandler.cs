/*
 * Resolves source users to destination users for team chat copying, on top of UserMappingHandler.
 * A lazily created singleton reads the copy request's policy once, filling the resolving rules,
 * the user and domain mappings and the default user. Each lookup calls the base resolver and then
 * post-processes its result. A result whose id equals BotUserId becomes the destination cache's
 * chat user only when it corresponds to the source chat user; otherwise it becomes a not-found
 * response. Security lookups can fall back to the policy's default user.
 */
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.GCommon.Utility;
using Data.Processor.Message;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Linq;
using Util.Graph;
using Util.SlackOfflineAPI;

namespace Data.Processor.TeamChat
{
    public class TCUserMappingHandler : UserMappingHandler
    {
        /// <summary>
        /// Compared case-insensitively against resolved user ids to trigger the substitution in the
        /// lookup methods below.
        /// </summary>
        private const string BotUserId = "70650EE7-ED3E-222F-26D4-04EB275079DA";

        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe initialization, so the constructor runs at most
        /// once even when Instance is first read concurrently.
        /// </summary>
        private static readonly Lazy<TCUserMappingHandler> Instancelock = new Lazy<TCUserMappingHandler>(() => new TCUserMappingHandler());

        public static TCUserMappingHandler Instance
        {
            get
            {
                return Instancelock.Value;
            }
        }

        protected TCUserMappingHandler()
        {
            // The policy is read once at construction, so later changes to the resolved
            // MigrationMessage are not seen by the singleton.
            CopyRequestMessage copyMsg = Resolver.Default.Resolve<MigrationMessage>().sassMassage.ParseObject<CopyRequestMessage>();
            if (copyMsg.Policy.UserResolvingRules.Count > 0)
            {
                // MatchingBySourceUpn maps to Email, MatchingBySourceDisplayName maps to
                // DisplayName, and any other rule maps to MailNickName; the rule order is kept.
                copyMsg.Policy.UserResolvingRules.ForEach(x => UserResolvingRules.Add(x == UserResolvingRule.MatchingBySourceUpn ? UserProperty.Email : (x == UserResolvingRule.MatchingBySourceDisplayName ? UserProperty.DisplayName : UserProperty.MailNickName)));
            }
            if (copyMsg.Policy.UserMapping?.Items != null)
            {
                // Keys compare case-insensitively, so two source values that differ only in case
                // make ToDictionary throw ArgumentException.
                UserMapping = copyMsg.Policy.UserMapping?.Items.ToDictionary(sub => sub.SourceValue, sub => sub.DestinationValue, StringComparer.OrdinalIgnoreCase);
            }
            if (copyMsg.Policy.DomainMapping?.Items != null)
            {
                DomainMapping = copyMsg.Policy.DomainMapping?.Items.ToDictionary(sub => sub.SourceValue, sub => sub.DestinationValue, StringComparer.OrdinalIgnoreCase);
            }
            // This is null when the policy has no user mapping, and GetDefaultUser then treats the
            // default user as absent.
            DefaultUser = copyMsg.Policy.UserMapping?.DefaultUser;
        }

        public override OperationResponse<User> GetTargetMappingUser<TErrorCode>(string srcId, bool isSecurity = false)
        {
            OperationResponse<User> response = null;
            response = base.GetTargetMappingUser<TErrorCode>(srcId, isSecurity: isSecurity);
            // The base response is expected to carry a non-null DataObject. Only a BotUserId match
            // is rewritten; any other result, including a failure, passes through unchanged.
            if (string.Equals(BotUserId, response.DataObject.Id, StringComparison.OrdinalIgnoreCase))
            {
                // Both caches must parse as TCGlobalCache and srcId must equal the source cache's
                // chat user id; only then does the lookup return the destination cache's chat
                // user.
                if (AveObjectUtility.TryParseObject<TCGlobalCache>(SrcCache, out TCGlobalCache srcCache) && AveObjectUtility.TryParseObject<TCGlobalCache>(DstCache, out _) && srcId.EqualsIgnoreCase(srcCache.ChatUser.Id))
                {
                    return new OperationResponse<User>((DstCache as TCGlobalCache).ChatUser.User);
                }
                else
                {
                    return new OperationResponse<User>(new User() { Id = srcId }, ErrorCodeCenter.UserOrGroupNotFound);
                }
            }
            return response;
        }

        public override OperationResponse<User> GetTargetMappingUserForExternalUser<TErrorCode>(string srcId, string upn)
        {
            OperationResponse<User> response = null;
            // BotUserId is handled as in GetTargetMappingUser, except that the destination user
            // comes from the parsed dstCache rather than from a cast.
            response = base.GetTargetMappingUserForExternalUser<TErrorCode>(srcId, upn);
            if (string.Equals(BotUserId, response.DataObject.Id, StringComparison.OrdinalIgnoreCase))
            {
                if (AveObjectUtility.TryParseObject<TCGlobalCache>(SrcCache, out TCGlobalCache srcCache) && AveObjectUtility.TryParseObject<TCGlobalCache>(DstCache, out TCGlobalCache dstCache) && srcId.EqualsIgnoreCase(srcCache.ChatUser.Id))
                {
                    return new OperationResponse<User>(dstCache.ChatUser.User);
                }
                else
                {
                    return new OperationResponse<User>(new User() { Id = srcId }, ErrorCodeCenter.UserOrGroupNotFound);
                }
            }
            return response;
        }

        public OperationResponse<User> GetSCMappedUser<TCErrorCode>(SlackChatService scService, string sourceUserId, string sourceUserEmail = "")
        {
            var result = base.GetSCTargetMappingUser<ErrorCodeCenter>(scService, sourceUserId, sourceUserEmail: sourceUserEmail);
            // When no user is mapped, MessageKey is checked by substring with SourceMemberNotFound
            // first, so a key containing both markers maps to SourceUserNotFound.
            if (result.DataObject.Item1 is null || result.DataObject.Item1.Id is null)
            {
                if (result.MessageKey != null && result.MessageKey.Contains("TC_SourceMemberNotFound"))
                {
                    return new OperationResponse<User>(new User(), ErrorCodeCenter.SourceUserNotFound);
                }
                else if (result.MessageKey != null && result.MessageKey.Contains("TC_MatchMultipleUser"))
                {
                    return new OperationResponse<User>(new User(), ErrorCodeCenter.MatchMultipleUser);
                }
                else
                {
                    return new OperationResponse<User>(new User(), ErrorCodeCenter.UserOrGroupNotFound);
                }
            }
            else if (string.Equals(BotUserId, result.DataObject.Item1.Id, StringComparison.OrdinalIgnoreCase))
            {
                // The source match here compares the static TCGlobalCache.SourceUserId with the
                // tuple's second item instead of parsing SrcCache.
                if (string.Equals(TCGlobalCache.SourceUserId, result.DataObject.Item2, StringComparison.OrdinalIgnoreCase))
                {
                    return new OperationResponse<User>((DstCache as TCGlobalCache).ChatUser.User);
                }
                else
                {
                    return new OperationResponse<User>(new User(), ErrorCodeCenter.UserOrGroupNotFound);
                }
            }
            else if (result.Result != OperationResult.Success)
            {
                return new OperationResponse<User>(new User(), ErrorCodeCenter.UserOrGroupNotFound);
            }
            else
            {
                return new OperationResponse<User>(result.DataObject.Item1);
            }
        }

        public OperationResponse<User> GetSecurityUser<TCErrorCode>(SlackChatService scService, string sourceUserId, string sourceUserEmail, bool isMetadata = false)
        {
            // Unlike GetSCMappedUser, a BotUserId mismatch or a failed result falls back to
            // GetDefaultUser rather than returning a plain not-found response.
            var result = base.GetSCTargetMappingUser<ErrorCodeCenter>(scService, sourceUserId, sourceUserEmail: sourceUserEmail, isSecurity: true);
            if (string.Equals(BotUserId, result.DataObject.Item1.Id, StringComparison.OrdinalIgnoreCase))
            {
                // The destination chat user is passed through EnsureDestUser by UPN rather than
                // returned straight from the cache.
                return string.Equals(TCGlobalCache.SourceUserId, result.DataObject.Item2, StringComparison.OrdinalIgnoreCase) ? EnsureDestUser<ErrorCodeCenter>((DstCache as TCGlobalCache).ChatUser.User.UserPrincipalName, true) : GetDefaultUser(isMetadata);
            }
            else if (result.Result != OperationResult.Success)
            {
                return GetDefaultUser(isMetadata);
            }
            else
            {
                return new OperationResponse<User>(result.DataObject.Item1);
            }
        }

        private OperationResponse<User> GetDefaultUser(bool isMetadata)
        {
            // The default user applies only to metadata: if isMetadata is false, or DefaultUser is
            // null or empty, the result is an empty User with UserOrGroupNotFound.
            return isMetadata && !string.IsNullOrEmpty(DefaultUser) ? EnsureDestUser<ErrorCodeCenter>(DefaultUser, true) : new OperationResponse<User>(new User(), ErrorCodeCenter.UserOrGroupNotFound);
        }
    }
}
