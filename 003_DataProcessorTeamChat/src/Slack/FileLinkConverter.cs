/*
 * Works out where the OneDrive copy of a Slack file lives and returns that URL twice, as a Tuple
 * inside a CommonResult. Convert builds the URL under the current chat user's drive folder and
 * takes the file name from RenameFile, which consults two caches in TCService.Cache. When the
 * file's Slack owner maps to a user with a principal name, GenerateOneDrive then swaps the
 * personal segment of the path for one derived from that owner. GetPersonalPartUrl and the pattern
 * field define the shape of that segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using Newtonsoft.Json;
using Util.ChatUtil;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Data.Processor.TeamChat.Slack
{
    public class FileLinkConverter : SlackBaseConverter, IConvert<File, IResult>
    {
        protected static readonly AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Matches only the text between /personal/ and /Documents, non-greedily, so Regex.Replace
        /// swaps just the user segment; for example .../personal/a_b_example_com/Documents/x keeps
        /// both anchors and replaces a_b_example_com.
        /// </summary>
        static string pattern = @"(?<=/personal/).+?(?=/Documents)";

        /// <summary>
        /// Characters rewritten when a principal name is turned into a path segment. No replacement
        /// text contains another key, so the order in which they are applied does not change the
        /// result.
        /// </summary>
        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string>
        {
            { "'", "%27" },
            { "@", "_" },
            { ".", "_" }
        };

        public FileLinkConverter()
        {
        }

        /// <summary>
        /// Where a Slack file lands: the archived chat files folder of its owner's OneDrive. The
        /// result holds that URL and the full URL before any long-name escaping; a file that can't
        /// be downloaded keeps its Slack URL.
        /// </summary>
        public IResult Convert(File file)
        {
            // The URL is lowercased before the check, so the marker matches in any case. A null
            // file, or one without the marker, is Skipped and keeps its UrlPrivate, which is null
            // when the file is null.
            if (file?.UrlPrivateDownload == null || !file.UrlPrivateDownload.ToLower().Contains("?t=xoxe-"))
            {
                return new CommonResult { Status = Status.Skipped, Extention = new Tuple<string, string>(file?.UrlPrivate, file?.UrlPrivate) };
            }

            string folderUrl = TCService.Cache.ChatUser.UserDrive.WebUrl + "/" + TCConstant.ArchivedChatFileFolder;
            string url = folderUrl + "/" + RenameFile(folderUrl + "/" + file.FormatName, file.FormatName, file);
            var owner = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(SCService.SlackChatService, file.User);
            if (owner.Result == OperationResult.Success && !string.IsNullOrEmpty(owner.DataObject.UserPrincipalName))
            {
                string userPrincipalName = owner.DataObject.UserPrincipalName;
                // The domain is everything after the first '@'. With no '@', IndexOf gives -1 and
                // the whole principal name is passed.
                url = GenerateOneDrive(url, userPrincipalName, userPrincipalName.Substring(userPrincipalName.IndexOf('@') + 1));
            }

            return new CommonResult { Status = Status.Success, Extention = new Tuple<string, string>(url, url) };
        }

        private string RenameFile(string fileUrl, string name, File file, bool needRenameBySource = false)
        {
            string refName = name;
            // The cache key is a hash of TeamID followed by Id, lowercased for lookup. A cached
            // list item wins and supplies its stored name; otherwise an existing item at fileUrl
            // forces the id-suffixed name; otherwise the name is kept unless needRenameBySource is
            // set.
            var requestId = HashCodeHelper.StringHash(file?.TeamID + file?.Id).ToString("D");
            if (TCService.Cache.AllListItmes.ContainsKey(requestId.ToLower()))
            {
                refName = TCService.Cache.AllListItmes[requestId.ToLower()].Name;
            }
            else if (TCService.Cache.AvelistItemCollection.ContainsKey(fileUrl))
            {
                refName = RenamedChatFileName(name, file?.Id);
            }
            else if (needRenameBySource)
            {
                refName = RenamedChatFileName(name, file?.Id);
            }

            return refName;
        }

        /// <summary>
        /// Inserts the id before the last extension, so report.v2.pdf with id F1 becomes
        /// report.v2(F1).pdf. A name without a dot comes back unchanged, with no id added.
        /// </summary>
        private string RenamedChatFileName(string orignalName, string uniqueId)
        {
            string newFileName = orignalName;
            if (orignalName.Contains("."))
            {
                newFileName = orignalName.Substring(0, newFileName.LastIndexOf("."));
                string suffix = orignalName.Substring(orignalName.LastIndexOf("."));
                newFileName = $"{newFileName}({uniqueId}){suffix}";
            }

            return newFileName;
        }

        private static string GetPersonalPartUrl(string userPrincipalName)
        {
            string replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(a => { replaceUser = replaceUser.Replace(a.Key, a.Value); });
            return replaceUser;
        }
        /// <summary>
        /// Rewrites the URL when it already carries the current user's segment, or when the owner
        /// is someone other than the current user, compared ignoring case. Otherwise the URL is
        /// returned as built.
        /// </summary>
        private static string GenerateOneDrive(string url, string userPrincipalName, string finalDomain)
        {
            if (url.ToLower().Contains(GetPersonalPartUrl(TCService.Cache.ChatUser.User.UserPrincipalName).ToLower()) ||
                !string.Equals(userPrincipalName, TCService.Cache.ChatUser.User.UserPrincipalName, StringComparison.OrdinalIgnoreCase))
            {
                string personalPartUrl = GetPersonalPartUrl(userPrincipalName.ReplaceDomain(finalDomain));
                return Regex.Replace(url, pattern, personalPartUrl);
            }

            return url;
        }
    }
}
