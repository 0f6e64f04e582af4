// Stands in for Data.Wrapper.GoogleChat.GCService, GCChatService, GCServiceDescriptor, GCFactory and GCErrorCode: the Google Chat data provider over a local Google Chat folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.GoogleMigration.GSuite.Admin;

namespace Data.Wrapper.GoogleChat
{
    public class GCServiceDescriptor : TCServiceDescriptor
    {
        public string GoogleChatFolder { get; set; }

        public int DownloadTimeOutMinutes { get; set; }

        public bool IgnoreSecurityException { get; set; }
    }

    public class GCErrorCode : ErrorCodeCenter
    {
        public static readonly ErrorCodeCenter FolderNotFound = new ErrorCodeCenter("GC-0001", "The Google Chat folder is not found.", "GC_FolderNotFound");
        public static readonly ErrorCodeCenter AttachmentNotFound = new ErrorCodeCenter("GC-0002", "The attachment content is not found in the Google Chat folder.", "GC_AttachmentNotFound");
    }

    public class GCFactory : DataProviderFactory
    {
        public override object CreateServiceDescriptor(Dictionary<string, object> properties)
        {
            return JObject.FromObject(properties).ToObject<GCServiceDescriptor>();
        }

        public override DataService CreateService(object serviceDescriptor)
        {
            return new GCChatService((GCServiceDescriptor)serviceDescriptor);
        }
    }

    public class GCChatService : GCService
    {
        public GCChatService(GCServiceDescriptor descriptor) : base(descriptor)
        {
        }
    }

    public abstract class GCService : TCService
    {
        private static readonly AveLogger logger = new AveLogger(typeof(GCService));

        private static readonly Regex urlPattern = new Regex(@"https?://[^\s<>|""]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex driveFilePattern = new Regex(@"(?:/d/|[?&]id=)(?<id>[\w-]{10,})", RegexOptions.Compiled);

        private static readonly Regex chatMessagePattern = new Regex(@"chat\.google\.com/(?:room|dm)/(?<space>[\w-]+)/(?<thread>[\w-]+)/(?<message>[\w.-]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex userMentionPattern = new Regex(@"<users/(?<id>[^>\s]+)>", RegexOptions.Compiled);

        protected GCService(GCServiceDescriptor descriptor) : base(PrepareDirectory(descriptor))
        {
            CacheManager = new GCCacheManager(this);
            StandardTaskService.CacheManager = CacheManager;
        }

        public GCServiceDescriptor GCServiceDescriptor
        {
            get
            {
                return ServiceDescriptor as GCServiceDescriptor;
            }
        }

        public GCCacheManager CacheManager { get; }

        public GCUser SourceUser { get; private set; }

        internal GoogleChatStore Store
        {
            get
            {
                return GoogleChatStore.Open(GCServiceDescriptor.GoogleChatFolder);
            }
        }

        public override Task<OperationResponse> Validate(Dictionary<string, object> properties)
        {
            if (string.IsNullOrEmpty(GCServiceDescriptor.GoogleChatFolder) || !Directory.Exists(GCServiceDescriptor.GoogleChatFolder))
            {
                return Task.FromResult(new OperationResponse(GCErrorCode.FolderNotFound));
            }
            GoogleUser user = FindGoogleUser(GCServiceDescriptor.ScopeUser ?? TCGlobalCache.SourceUserId);
            if (user == null)
            {
                return Task.FromResult(new OperationResponse(ErrorCodeCenter.ScopeUserNotFound));
            }
            SourceUser = new GCUser(user, this);
            Cache.ChatUser = new TCChatUser(Cache.FindUser(user.Id) ?? GCChatUser.FromGoogleUser(user), null, this);
            TCGlobalCache.SourceUserId = user.Id;
            TCGlobalCache.SourceTenantId = Cache.TenantId;
            return Task.FromResult<OperationResponse>(new OperationResponse<DataItem>(SourceUser));
        }

        public override async IAsyncEnumerable<object> Analyze(Dictionary<string, object> properties)
        {
            if (SourceUser == null && (await Validate(properties)).Result != OperationResult.Success)
            {
                yield break;
            }
            yield return SourceUser;
            foreach (GCSpace space in GetSpaces())
            {
                yield return space;
                foreach (DataItem item in GetMembers(space).Cast<DataItem>().Concat(GetMessages(space)).Concat(GetChatFiles(space)))
                {
                    yield return item;
                }
            }
        }

        public override Task<OperationResponse<DataItem>> InitializeProperties(DataItem item)
        {
            GCChatFile chatFile = item as GCChatFile;
            if (chatFile == null)
            {
                return Task.FromResult(new OperationResponse<DataItem>(item));
            }
            string path = Store.FindAttachmentFile(chatFile.Attachment.GetContentIds());
            if (path == null)
            {
                logger.Warn("No content in the Google Chat folder for the attachment {0}.", chatFile.FullPath);
                return Task.FromResult(new OperationResponse<DataItem>(chatFile, GCErrorCode.AttachmentNotFound));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(chatFile.ContentLocation)));
            File.Copy(path, chatFile.ContentLocation, true);
            chatFile.Size = new FileInfo(chatFile.ContentLocation).Length;
            return Task.FromResult(new OperationResponse<DataItem>(chatFile));
        }

        public Stream DownloadAttachments(ChatAttachment attachment)
        {
            string path = Store.FindAttachmentFile(attachment.GetContentIds());
            if (path == null)
            {
                throw new FileNotFoundException("No content in the Google Chat folder for the attachment " + (attachment.ResourceName ?? attachment.UniqueId) + ".");
            }
            return new MemoryStream(File.ReadAllBytes(path));
        }

        public List<GCSpace> GetSpaces()
        {
            string scopeUserId = SourceUser?.Id ?? TCGlobalCache.SourceUserId;
            List<GCSpace> spaces = new List<GCSpace>();
            foreach (JObject resource in Store.Spaces)
            {
                string spaceName = GoogleChatStore.ToSpaceName((string)resource["name"]);
                if (string.IsNullOrEmpty(spaceName) || (bool?)resource["singleUserBotDm"] == true)
                {
                    continue;
                }
                string spaceType = (string)resource["spaceType"] ?? ((string)resource["type"] == "DM" ? GCSpace.DirectMessage : "SPACE");
                GCSpace space = new GCSpace(spaceName, (string)resource["displayName"], spaceType, this)
                {
                    CreateTime = ParseTime(resource["createTime"]),
                    LastActiveTime = ParseTime(resource["lastActiveTime"])
                };
                space.Members = ReadChatPart(space, () => ReadMembers(spaceName));
                if (!space.Members.Any(member => !member.IsGroupMember && string.Equals(member.Id, scopeUserId, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                if (string.IsNullOrWhiteSpace(space.Name))
                {
                    space.Name = string.Join(", ", space.Members.Where(member => !string.Equals(member.Id, scopeUserId, StringComparison.OrdinalIgnoreCase)).Select(member => member.DisplayName ?? member.Email ?? member.Id));
                }
                spaces.Add(space);
            }
            return spaces;
        }

        public List<GCMember> GetMembers(GCSpace space)
        {
            return space.Members.Select(member => new GCMember(member, space)).ToList();
        }

        // A space with no messages has nothing to post: its members need not wait for it.
        public List<GCMessage> GetMessages(GCSpace space)
        {
            List<GCMessage> messages = CacheManager.GetMessages(space);
            if (messages.Count == 0)
            {
                space.ExtendProperty = MessagesCompleteType.Success.ToString();
            }
            return messages;
        }

        // The attachments the scope user sent in the space: they go to the scope user's OneDrive, where the messages link them;
        // another member's attachments go to that member's OneDrive in their own job.
        public List<GCChatFile> GetChatFiles(GCSpace space)
        {
            string scopeUserId = SourceUser?.Id ?? TCGlobalCache.SourceUserId;
            string securityHash = HashCodeHelper.ToMD5HashCode(string.Join(";", space.Members.Select(member => member.Id + ":" + member.Role).OrderBy(value => value, StringComparer.OrdinalIgnoreCase)));
            string downloadFolder = Path.Combine(TCGlobalCache.JobFolder ?? Path.GetTempPath(), "GoogleChatDownloads");
            List<GCChatFile> files = new List<GCChatFile>();
            foreach (GCMessage message in GetMessages(space).Where(message => string.Equals(message.Sender?.Id, scopeUserId, StringComparison.OrdinalIgnoreCase)))
            {
                foreach (ChatAttachment attachment in message.Attachments)
                {
                    string contentLocation = Path.Combine(downloadFolder, HashCodeHelper.StringHash(attachment.UniqueId).ToString("N") + ".dat");
                    GCChatFile file = new GCChatFile(attachment, message, contentLocation) { SecurityHashString = securityHash };
                    string path = Store.FindAttachmentFile(attachment.GetContentIds());
                    file.Size = path == null ? 0 : new FileInfo(path).Length;
                    files.Add(file);
                }
            }
            return files;
        }

        public GCMessageHtml GetMessageHtml(GCSpace space)
        {
            return new GCMessageHtml(space, GetMessages(space));
        }

        internal GoogleUser FindGoogleUser(string idOrEmail)
        {
            return Store.FindUser(idOrEmail);
        }

        internal List<GCMessage> ReadMessages(GCSpace space)
        {
            List<JObject> resources = ReadChatPart(space, () => Store.GetMessages(space.Id))
                .Where(resource => resource["deleteTime"] == null && resource["deletionMetadata"] == null)
                .OrderBy(resource => ParseTime(resource["createTime"]))
                .ToList();
            Dictionary<string, string> threadRoots = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (JObject resource in resources)
            {
                string thread = (string)resource["thread"]?["name"];
                if (thread != null && !threadRoots.ContainsKey(thread))
                {
                    threadRoots[thread] = (string)resource["name"];
                }
            }
            List<GCMessage> messages = new List<GCMessage>();
            foreach (JObject resource in resources)
            {
                try
                {
                    messages.Add(ReadMessage(resource, space, threadRoots));
                }
                catch (Exception exception)
                {
                    logger.Error("Failed to read the message {0} of {1}: {2}", (string)resource["name"], space.Id, exception);
                }
            }
            return messages;
        }

        private List<ChatMember> ReadMembers(string spaceName)
        {
            List<ChatMember> members = new List<ChatMember>();
            foreach (JObject membership in Store.GetMembers(spaceName))
            {
                string state = (string)membership["state"];
                if (state != null && state != "JOINED")
                {
                    continue;
                }
                JObject group = membership["groupMember"] as JObject;
                if (group != null)
                {
                    members.Add(new ChatMember { Id = (string)group["name"], DisplayName = (string)group["name"], Role = (string)membership["role"], IsGroupMember = true });
                    continue;
                }
                JObject member = membership["member"] as JObject;
                if (member == null || (string)member["type"] == "BOT")
                {
                    continue;
                }
                GoogleUser user = FindGoogleUser((string)member["name"]);
                members.Add(new ChatMember
                {
                    Id = user?.Id ?? GoogleUser.ToUserId((string)member["name"]),
                    DisplayName = user?.DisplayName ?? (string)member["displayName"],
                    Email = user?.PrimaryEmail,
                    Role = (string)membership["role"]
                });
            }
            return members;
        }

        private GCMessage ReadMessage(JObject resource, GCSpace space, Dictionary<string, string> threadRoots)
        {
            string name = (string)resource["name"];
            GCMessage message = new GCMessage(name, space)
            {
                ThreadId = (string)resource["thread"]?["name"],
                Sender = ReadSender(resource["sender"] as JObject),
                PlainText = (string)resource["text"] ?? (string)resource["argumentText"] ?? string.Empty,
                ChatLastPostTime = ParseTime(resource["createTime"])
            };
            DateTime lastUpdate = ParseTime(resource["lastUpdateTime"]);
            message.ChatLastEditTime = lastUpdate > message.ChatLastPostTime ? lastUpdate : message.ChatLastPostTime;
            message.QuotedMessageId = (string)resource["quotedMessageMetadata"]?["name"];
            if (message.QuotedMessageId == null && message.ThreadId != null && threadRoots.TryGetValue(message.ThreadId, out string root) && !string.Equals(root, name, StringComparison.OrdinalIgnoreCase))
            {
                message.QuotedMessageId = root;
            }
            ReadAttachments(resource, message);
            message.AttachedGifs = (resource["attachedGifs"] as JArray)?.Select(gif => (string)gif["uri"]).Where(uri => !string.IsNullOrEmpty(uri)).ToList() ?? new List<string>();
            message.Cards = ReadCards(resource);
            string formattedText = (string)resource["formattedText"] ?? message.PlainText;
            formattedText = ReadMentions(resource, message, formattedText);
            message.FormattedText = ReadLinks(resource, message, formattedText);
            return message;
        }

        private GoogleUser ReadSender(JObject sender)
        {
            string senderName = (string)sender?["name"];
            bool isBot = (string)sender?["type"] == "BOT";
            GoogleUser user = isBot ? null : FindGoogleUser(senderName);
            if (user != null)
            {
                return user;
            }
            return new GoogleUser { Id = GoogleUser.ToUserId(senderName), DisplayName = (string)sender?["displayName"], IsBot = isBot };
        }

        private void ReadAttachments(JObject resource, GCMessage message)
        {
            JArray attachments = resource["attachment"] as JArray ?? resource["attachments"] as JArray;
            if (attachments == null)
            {
                return;
            }
            int index = 0;
            foreach (JObject attachment in attachments.OfType<JObject>())
            {
                string resourceName = (string)attachment["name"];
                string driveFileId = (string)attachment["driveDataRef"]?["driveFileId"];
                string uniqueId = driveFileId ?? GoogleChatStore.LastSegment(resourceName) ?? HashCodeHelper.StringHash(message.Id + "#" + index).ToString("N");
                string contentType = (string)attachment["contentType"];
                message.Attachments.Add(new ChatAttachment(uniqueId, (string)attachment["contentName"])
                {
                    ResourceName = resourceName,
                    DataResourceName = (string)attachment["attachmentDataRef"]?["resourceName"],
                    DriveFileId = driveFileId,
                    ContentType = contentType,
                    PreviewContentType = contentType != null && contentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase) ? contentType : null
                });
                index++;
            }
        }

        private static List<Card> ReadCards(JObject resource)
        {
            IEnumerable<JToken> headers = ((resource["cardsV2"] as JArray)?.Select(card => card["card"]?["header"]) ?? Enumerable.Empty<JToken>())
                .Concat((resource["cards"] as JArray)?.Select(card => card["header"]) ?? Enumerable.Empty<JToken>());
            return headers.OfType<JObject>().Select(header => new Card { Title = (string)header["title"], SubTitle = (string)header["subtitle"] }).ToList();
        }

        private string ReadMentions(JObject resource, GCMessage message, string formattedText)
        {
            foreach (JObject annotation in (resource["annotations"] as JArray ?? new JArray()).OfType<JObject>().Where(annotation => (string)annotation["type"] == "USER_MENTION"))
            {
                JObject mentioned = annotation["userMention"]?["user"] as JObject;
                string userName = (string)mentioned?["name"];
                GoogleUser user = FindGoogleUser(userName);
                if (user == null && !string.IsNullOrEmpty((string)mentioned?["displayName"]))
                {
                    user = new GoogleUser { Id = GoogleUser.ToUserId(userName), DisplayName = (string)mentioned["displayName"], IsBot = (string)mentioned["type"] == "BOT" };
                }
                string mentionText = Slice(message.PlainText, (int?)annotation["startIndex"], (int?)annotation["length"]) ?? "@" + (user?.DisplayName ?? GoogleUser.ToUserId(userName));
                message.Mentions.Add(new GCMention
                {
                    User = user,
                    UserId = GoogleUser.ToUserId(userName),
                    OriginMentionTextWithDisplayName = mentionText,
                    OriginMentionTextWithoutAt = mentionText.TrimStart('@')
                });
            }
            return userMentionPattern.Replace(formattedText, match =>
            {
                GCMention mention = message.Mentions.FirstOrDefault(candidate => string.Equals(candidate.UserId, match.Groups["id"].Value, StringComparison.OrdinalIgnoreCase));
                return mention?.OriginMentionTextWithDisplayName ?? "@" + match.Groups["id"].Value;
            });
        }

        private string ReadLinks(JObject resource, GCMessage message, string formattedText)
        {
            List<GCLink> links = new List<GCLink>();
            foreach (JObject annotation in (resource["annotations"] as JArray ?? new JArray()).OfType<JObject>().Where(annotation => (string)annotation["type"] == "RICH_LINK"))
            {
                JObject metadata = annotation["richLinkMetadata"] as JObject;
                string uri = (string)metadata?["uri"];
                if (string.IsNullOrEmpty(uri) || links.Any(link => link.OriginalText == uri))
                {
                    continue;
                }
                GCLink link = ClassifyLink(uri, message);
                string driveFileId = (string)metadata["driveLinkData"]?["driveDataRef"]?["driveFileId"];
                if (driveFileId != null)
                {
                    link.DriveFileId = driveFileId;
                    link.Type = message.Attachments.Any(attachment => attachment.DriveFileId == driveFileId) ? LinkType.AttachedFile : LinkType.DriveFile;
                }
                JObject spaceLink = metadata["chatSpaceLinkData"] as JObject;
                if (spaceLink?["message"] != null)
                {
                    link.Type = LinkType.MessageLink;
                    link.SpaceId = GoogleChatStore.ToSpaceName((string)spaceLink["space"]);
                    link.MessageId = (string)spaceLink["message"];
                }
                links.Add(link);
            }
            foreach (Match match in urlPattern.Matches(message.PlainText))
            {
                string uri = match.Value.TrimEnd('.', ',', ')', ';', '!', '?');
                if (!links.Any(link => link.OriginalText == uri))
                {
                    links.Add(ClassifyLink(uri, message));
                }
            }
            foreach (GCLink link in links.OrderByDescending(link => link.OriginalText.Length))
            {
                link.IsFormattedLink = formattedText.Contains("<" + link.OriginalText + "|");
                link.Id = link.IsFormattedLink ? link.OriginalText : "gclink" + HashCodeHelper.StringHash(message.Id + "|" + link.OriginalText).ToString("N");
                if (!link.IsFormattedLink)
                {
                    formattedText = formattedText.Replace(link.OriginalText, link.Id);
                }
            }
            message.Links = links;
            return formattedText;
        }

        private static GCLink ClassifyLink(string uri, GCMessage message)
        {
            GCLink link = new GCLink { OriginalText = uri, Type = LinkType.WebLink };
            Match chatMessage = chatMessagePattern.Match(uri);
            if (chatMessage.Success)
            {
                link.Type = LinkType.MessageLink;
                link.SpaceId = GoogleChatStore.ToSpaceName(chatMessage.Groups["space"].Value);
                link.MessageId = link.SpaceId + "/messages/" + chatMessage.Groups["message"].Value;
                return link;
            }
            Match driveFile = driveFilePattern.Match(uri);
            if (driveFile.Success && (uri.Contains("drive.google.com") || uri.Contains("docs.google.com")))
            {
                link.DriveFileId = driveFile.Groups["id"].Value;
                link.Type = message.Attachments.Any(attachment => attachment.DriveFileId == link.DriveFileId) ? LinkType.AttachedFile : LinkType.DriveFile;
            }
            return link;
        }

        private static string Slice(string text, int? start, int? length)
        {
            if (text == null || start == null || length == null || start < 0 || length <= 0 || start + length > text.Length)
            {
                return null;
            }
            return text.Substring(start.Value, length.Value);
        }

        private static DateTime ParseTime(JToken value)
        {
            string text = (string)value;
            return string.IsNullOrEmpty(text) ? DateTime.MinValue : text.ToUniversalTime();
        }

        private static TCServiceDescriptor PrepareDirectory(GCServiceDescriptor descriptor)
        {
            descriptor.GoogleChatFolder = descriptor.GoogleChatFolder ?? descriptor.TenantFolder;
            List<GoogleUser> users = Directory.Exists(descriptor.GoogleChatFolder ?? string.Empty) ? GoogleChatStore.Open(descriptor.GoogleChatFolder).Users : new List<GoogleUser>();
            string domain = users.Select(user => user.PrimaryEmail).Where(email => email != null && email.Contains('@')).Select(email => email.Substring(email.IndexOf('@') + 1).ToLowerInvariant())
                .GroupBy(value => value).OrderByDescending(group => group.Count()).Select(group => group.Key).FirstOrDefault() ?? "google.local";
            string folder = Path.Combine(TCGlobalCache.JobFolder ?? Path.GetTempPath(), "GoogleChatDirectory", HashCodeHelper.ToMD5HashCode(Path.GetFullPath(descriptor.GoogleChatFolder ?? ".")));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "tenant.json"), JsonConvert.SerializeObject(new { id = HashCodeHelper.StringHash("google:" + domain).ToString("D"), domain }));
            File.WriteAllText(Path.Combine(folder, "users.json"), JsonConvert.SerializeObject(users.Select(GCChatUser.FromGoogleUser).ToList()));
            descriptor.TenantFolder = folder;
            return descriptor;
        }
    }
}
