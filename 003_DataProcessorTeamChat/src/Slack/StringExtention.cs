/*
 * Extension methods on strings used when converting Slack content, mostly file and canvas HTML,
 * into team chat markup. They cover regex helpers, a short MD5 hash, a bounded substring, line
 * splitting, and HtmlAgilityPack passes that rewrite emoji controls, checklist items, user
 * mentions, empty paragraphs and file links. Each HTML pass parses its input and returns either
 * the re-serialized document or the input with string replacements applied. Four of the five
 * passes catch exceptions, log a warning and return what they have so far. The static scService
 * and tcService fields must be assigned before ReplaceFileUser or ReplaceFileContentLink run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HtmlAgilityPack;
using System.Linq;
using System.Reflection;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.Cryptography;
using RalmeNo.Migration.Common;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json;
using Util.Graph;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using File = Util.SlackOfflineAPI.Objects.File;


namespace Data.Processor.TeamChat.Slack
{
    public static class StringExtention
    {
        static readonly AveLogger _logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used by ReplaceFileUser for user lookups and by ReplaceFileContentLink to load file
        /// properties.
        /// </summary>
        public static SCService scService;
        public static TCService tcService;
        private static int index = 0;
        /// <summary>
        /// Builds a new Regex on every call and replaces every match, not just the first.
        /// </summary>
        public static string RegexReplace(this string src, string pattern, string newPart)
        {
            return src.RegexReplace(new System.Text.RegularExpressions.Regex(pattern), newPart);
        }
        public static string RegexReplace(this string src, System.Text.RegularExpressions.Regex pattern, string newPart)
        {
            return pattern.Replace(src, newPart);
        }
        public static System.Text.RegularExpressions.MatchCollection RegexMatches(this string src, string pattern)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);
            return r.Matches(src);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes with MD5 and keeps only the first 6 of the 16 bytes, giving 12
        /// lowercase hex characters.
        /// </summary>
        public static string ToHash(this string src)
        {
            var md5 = HashAlgorithmFactory.CreateHashAlgorithm(RalmeNo.GCommon.Utility.Cryptography.HashAlgorithm.MD5);
            byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(src));
            string hexStr = string.Empty;
            char[] digitsHex = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
            var length = 6;
            for (int i = 0; i < length; i++)
            {
                byte by = data[i];
                // The high nibble is written before the low one, so a byte 0x3F becomes "3f".
                hexStr += digitsHex[(by >> 4) & 0xF];
                hexStr += digitsHex[by & 0xF];
            }
            return hexStr;
        }
        public static System.Text.RegularExpressions.MatchCollection RegexMatches(this string src, System.Text.RegularExpressions.Regex pattern)
        {
            return pattern.Matches(src);
        }

        /// <summary>
        /// Returns false for a negative start, a range that runs past the end, or an empty result,
        /// so length 0 is a failure. For "abcdef", start 2 and length 3 give "cde" and true, while
        /// start 4 and length 3 fail because 7 &gt; 6. A negative length or a null src throws
        /// inside the try and also yields false.
        /// </summary>
        public static bool TrySubString(this string src, int start, int length, out string result)
        {
            result = string.Empty;
            try
            {
                if (start < 0)
                {
                    return false;
                }
                if (start > src.Length || (start + length) > src.Length)
                {
                    return false;
                }
                result = src.Substring(start, length);
                return !string.IsNullOrEmpty(result);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// src must not be null here, because src.Length is read before the other overload's try
        /// block. A start equal to the length gives an empty result and therefore false.
        /// </summary>
        public static bool TrySubString(this string src, int start, out string result)
        {
            return src.TrySubString(start, src.Length - start, out result);
        }

        /// <summary>
        /// StringReader.ReadLine splits on \r\n, \n or \r and drops the terminators, so "a\r\nb\n"
        /// yields ["a","b"] with no trailing empty line. Null or empty input gives an empty array.
        /// </summary>
        public static string[] ToLines(this string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return new string[] { };
            }
            List<string> lines = new List<string>();
            using (StringReader reader = new StringReader(src))
            {
                var str = reader.ReadLine();
                while (str != null)
                {
                    lines.Add(str);
                    str = reader.ReadLine();
                }
            }
            return lines.ToArray();
        }

        /// <summary>
        /// For each control element anywhere in the document, the first img child whose alt text
        /// forms a known built-in emoji key replaces the control's whole inner HTML. For example,
        /// alt "smile" is looked up as ":smile:".
        /// </summary>
        public static string TrimFileEmojiContent(this string result)
        {
            try
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(result);
                HtmlNodeCollection collection = doc.DocumentNode.SelectNodes("//control");
                if (collection != null)
                {
                    foreach (HtmlNode node in collection)
                    {
                        HtmlNodeCollection childrenNodes = node.ChildNodes;
                        string emojiName = string.Empty;
                        foreach (HtmlNode childNode in childrenNodes)
                        {
                            if (childNode.Name.Equals("img") && childNode.Attributes.Contains("alt"))
                            {
                                emojiName = childNode.Attributes["alt"].Value;
                                string targetName = string.Format(":{0}:", emojiName);
                                if (BuiltInEmoji.Instance.Emojis.ContainsKey(targetName))
                                {
                                    node.InnerHtml = BuiltInEmoji.Instance.Emojis[targetName]?.ToHtmlString(true);
                                    // Stops at the first recognised image, so any later images in
                                    // the same control are discarded with the rest of its content.
                                    break;
                                }
                            }
                        }
                    }
                    // The document is re-serialized only when control elements exist; otherwise
                    // the input string is returned untouched.
                    result = doc.DocumentNode.OuterHtml;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(string.Format("Trim file emoji error, Reason:{0}", ex));
            }
            return result;
        }

        /// <summary>
        /// Selects only top-level div elements and turns the direct children of the first child of
        /// each div whose data-section-style is "7" into checkbox rows. Each child gets a checkbox
        /// div followed by a div holding its original content.
        /// </summary>
        public static string TrimFileOrderList(this string result)
        {
            try
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(result);
                HtmlNodeCollection collection = doc.DocumentNode.SelectNodes("div");
                if (collection != null)
                {
                    foreach (HtmlNode node in collection)
                    {
                        // The empty default means a div without the attribute is skipped instead
                        // of throwing.
                        if (node.GetAttributeValue("data-section-style", "").Equals("7"))
                        {
                            HtmlNode rootNode = node.ChildNodes.FirstOrDefault();
                            if (rootNode != null)
                            {
                                foreach (HtmlNode li in rootNode.ChildNodes)
                                {
                                    HtmlNode divNode = doc.CreateElement("div");
                                    divNode.Attributes.Add("style", "padding-right: 4px;");
                                    // The class must equal "checked" exactly; a value such as
                                    // "item checked" produces an unchecked box.
                                    if(li.Attributes.Contains("class") && li.Attributes["class"].Value.Equals("checked"))
                                    {
                                        divNode.InnerHtml = @"<input class=""checkbox"" type=""checkbox"" checked>";
                                    }
                                    else
                                    {
                                        divNode.InnerHtml = @"<input class=""checkbox"" type=""checkbox"">";
                                    }
                                    HtmlNode divNode1 = doc.CreateElement("div");
                                    divNode1.InnerHtml = li.InnerHtml;
                                    // The item's content is rebuilt from markup strings, so its
                                    // original child nodes are replaced by re-parsed copies.
                                    li.InnerHtml = divNode.OuterHtml + divNode1.OuterHtml;
                                }
                            }
                        }
                    }
                    result = doc.DocumentNode.OuterHtml;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(string.Format("Trim order list error. Reason:{0}", ex));
            }
            return result;
        }

        public static string ReplaceFileUser(this string result)
        {
            try
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(result);
                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//a");
                if (nodes != null)
                {
                    foreach (HtmlNode node in nodes)
                    {
                        if (node.InnerHtml.StartsWith("@U"))
                        {
                            // Captured before the style attribute is added, because the
                            // replacement below searches the string for the markup as it was.
                            var target = node.OuterHtml;
                            // TrimStart removes all leading '@' characters, leaving an id such as
                            // "U123".
                            var userId = node.InnerHtml.TrimStart('@');
                            SlackUserUtility utility = new SlackUserUtility(scService);
                            var slackUser = utility.GetUser(userId, "", false, "", "");

                            var tcUser = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(scService.SlackChatService, userId, "");
                            var displayName = slackUser.DisplayName;
                            if (tcUser.Result != OperationResult.Failed)
                            {
                                displayName = tcUser.DataObject.GetViewDisplayName(TCUserMappingHandler.Instance);
                            }
                            node.Attributes.Add("style", "color: #6264a7");
                            // The name is HTML-encoded so characters like '<' or '&' in a display
                            // name cannot break the surrounding markup.
                            var replacement = node.OuterHtml.Replace(string.Format("@{0}", userId), System.Net.WebUtility.HtmlEncode(displayName));
                            result = result.Replace(target, replacement);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(string.Format("Replace file user. Reason:{0}", ex));
            }
            return result;
        }

        /// <summary>
        /// Removes every paragraph whose text is exactly one zero-width space, by deleting each
        /// occurrence of its outer HTML from the string. This pass has no try/catch, so any
        /// exception reaches the caller.
        /// </summary>
        public static string ReplaceTableContent(this string result)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(result);
            HtmlNodeCollection collection = doc.DocumentNode.SelectNodes("//p");
            if (collection != null)
            {
                foreach (HtmlNode node in collection)
                {
                    if (string.Equals("\u200b", node.InnerText))
                    {
                        result = result.Replace(node.OuterHtml, "");
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Tries each pattern in order against the link's Url and Text to extract a Slack file id,
        /// then loads the file through scService. On success, the file's computed name and target
        /// URL go into an anchor that replaces every occurrence of text in result. On failure,
        /// result comes back unchanged.
        /// </summary>
        public static string ReplaceFileContentLink(this string result, HtmlDocument docHtml, LinkElement obj, string text)
        {
            try
            {
                string fileId = "";
                List<System.Text.RegularExpressions.Regex> regexes = new List<System.Text.RegularExpressions.Regex>();
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)(/|$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/files-pri/.*?-(?<fileId>.*?)(/|$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)\?", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"/slack-files\.com/.*?-(?<fileId>.*?)-", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/files-tmb/.*?-(?<fileId>.*?)-", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/files-pri/.*?-(?<fileId>.*?)-", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/docs/.*?/(?<fileId>.*?)(\?focus_section_id=)", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                regexes.Add(new System.Text.RegularExpressions.Regex(@"\.slack\.com/docs/.*?/(?<fileId>.*?)(/|$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                // The loop stops at the first non-empty id of at most 12 characters. A longer id,
                // such as a 20-character capture, is kept as a fallback while later patterns are
                // tried.
                foreach (var regex in regexes)
                {
                    // An empty capture from a later pattern does not overwrite an id already
                    // found.
                    fileId = string.IsNullOrEmpty(GetFileId(obj, regex)) ? fileId : GetFileId(obj, regex);
                    if (!string.IsNullOrEmpty(fileId) && fileId.Length <= 12)
                    {
                        break;
                    }
                }
                OperationResponse<DataItem> resFile;
                if (!string.IsNullOrEmpty(fileId))
                {
                    resFile = scService.InitializeProperties(new SCChatFile(fileId.Trim())).Result;
                }
                else
                {
                    // This failed response makes the success check below skip the replacement when
                    // no id was found.
                    resFile = new OperationResponse<DataItem>(null) { Result = OperationResult.Failed, Message = "Current link has no file." };
                }
                if (resFile.Result == OperationResult.Succeeded && resFile.DataObject != null)
                {
                    File file = (resFile.DataObject as SCChatFile).SlackFile;
                    FileNameManager.Instance.CaculateFileType(file);
                    string fileName = FileNameManager.Instance.GenerateFileNameEntity(file, out bool isPreDefinedName, out bool isFolderStruture).Item1;
                    var (TargetUrl, Hash) = CommonConverter.Convert<File, IResult>(file, new FileLinkConverter()).Extention.ParseObject<Tuple<string, string>>();
                    var hash = Hash;
                    var targetUrl = TargetUrl;
                    // When the converter's target equals the file's private URL, ignoring case,
                    // the generated file name is kept. Otherwise the last path segment of the
                    // target becomes the link text.
                    if (!string.Equals(targetUrl, file.UrlPrivate, System.StringComparison.OrdinalIgnoreCase))
                    {
                        fileName = targetUrl.Substring(targetUrl.LastIndexOf('/') + 1);
                        // Long names are shortened only when the hash reaches the maximum length
                        // and the service descriptor enables truncation.
                        if (hash.Length >= TCConstant.MaxOneDriveUrlLength && tcService.TCServiceDescriptor.TruncateLongFileName)
                        {
                            fileName = FileNameManager.Instance.EscapeLongPath(hash);
                            // Rebuilds the URL from everything before the last '/', trimmed of
                            // slashes, plus the escaped name. For example, "a/b/old" becomes
                            // "a/b/" followed by the new name.
                            targetUrl = string.Format("{0}/{1}", targetUrl.Substring(0, targetUrl.LastIndexOf('/')).Trim('/'), fileName);
                        }
                    }
                    var encodedUrl = System.Net.WebUtility.HtmlEncode(targetUrl);
                    // The same encoded URL fills both href and title, and the link opens in a new
                    // tab with noreferrer and noopener.
                    result = result.Replace(text, string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", encodedUrl, encodedUrl, System.Net.WebUtility.HtmlEncode(fileName)));
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(string.Format("Error occurred while replacing link in canvas file. Reason: {0}", ex));
            }
            return result;
        }

        /// <summary>
        /// Scans Url first and then Text, and each match overwrites the previous one, so the last
        /// match in Text wins over any match in Url. Returns an empty string when nothing matches.
        /// </summary>
        private static string GetFileId(LinkElement obj, System.Text.RegularExpressions.Regex regex)
        {
            string fileId = "";
            if (obj.Url != null)
            {
                foreach (System.Text.RegularExpressions.Match match in regex.Matches(obj.Url))
                {
                    fileId = match.Groups["fileId"].Value;
                }
            }
            if (obj.Text != null)
            {
                foreach (System.Text.RegularExpressions.Match match in regex.Matches(obj.Text))
                {
                    fileId = match.Groups["fileId"].Value;
                }
            }
            return fileId;
        }

        public static List<string> GetUserID(this string text)
        {
            List<string> result = new List<string>();
            System.Text.RegularExpressions.Regex regx = new System.Text.RegularExpressions.Regex("<@([^|>]+)(\\|([^>]*))?>|<slack://user\\?.*?id=(.*?)\\|.*?>");
            foreach (System.Text.RegularExpressions.Match m1 in regx.Matches(text))
            {
                result.Add(m1.Groups[1].Success ? m1.Groups[1].Value : m1.Groups[4].Value);
            }
            return result;
        }
    }
}
