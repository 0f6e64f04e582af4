/*
 * Supplies a user's OneDrive URL to the replacement logic at node level. The URL starts from the
 * drive URL of the service cache's chat user. The path segment between /personal/ and /Documents
 * is swapped for one built from the given user's UPN. That segment is the UPN in lower case, with
 * apostrophes percent-encoded and each @ and dot turned into an underscore.
 */
using RalmeNo.GCommon;
using Data.Wrapper;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Util.Graph;
using RalmeNo.GCommon.Utility;

namespace Data.Processor.TeamChat
{
    public class UserReplaceItem : IReplaceableProvider<string>
    {
        private static AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string>
        {
            {"'", "%27" },
            {"@", "_" },
            {".", "_" }
        };
        private User user;
        private TCService service;
        private static readonly string pattern = "(?<=/personal/).+?(?=/Documents)";

        public UserReplaceItem(User user, TCService service)
        {
            this.user = user;
            this.service = service;
        }

        public ReplaceLevel ReplaceLevel => ReplaceLevel.Node;

        /// <summary>
        /// The user's OneDrive URL: what ReplaceManager swaps between a source and a destination
        /// user.
        /// </summary>
        public string ReplaceValue => GenerateOneDrive();

        private static string GetPersonalPartUrl(string userPrincipalName)
        {
            var replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEach(a => replaceUser = replaceUser.Replace(a.Key, a.Value));
            return replaceUser;
        }
        private string GenerateOneDrive()
        {
            var oldOneDrivePath = service.Cache.ChatUser.UserDrive.WebUrl;
            var newUpn = user.UserPrincipalName;
            logger.Info($"Start to generate OneDrive URL for user: {user.UserPrincipalName}");
            // The URL is rewritten when it holds the cache user's personal segment or when the
            // target UPN differs from the cache user's UPN; it is returned unchanged only when
            // neither holds.
            if (oldOneDrivePath.ContainsIgnoreCase(GetPersonalPartUrl(service.Cache.ChatUser.User.UserPrincipalName)) ||
                   !newUpn.Equals(service.Cache.ChatUser.User.UserPrincipalName, StringComparison.OrdinalIgnoreCase))
            {
                var upnPart = GetPersonalPartUrl(newUpn);
                return Regex.Replace(oldOneDrivePath, pattern, upnPart, RegexOptions.Compiled, TimeSpan.FromSeconds(10));//NOSONAR
            }
            else
            {
                return oldOneDrivePath;
            }
        }
    }
}
