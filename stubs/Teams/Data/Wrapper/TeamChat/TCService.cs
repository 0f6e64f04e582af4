// Stands in for Data.Wrapper.TeamChat.TCService, TCServiceDescriptor, TCFactory and TCExceptionEventArgs: the Teams data provider, reading and writing a local Teams tenant folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat.SPMT;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.Cryptography.Encryption;
using RalmeNo.Migration.Common;
using RalmeNo.Wrapper.Common;
using Util.Graph;

namespace Data.Wrapper.TeamChat
{
    public class TCServiceDescriptor
    {
        public string TenantFolder { get; set; }

        public string ScopeUser { get; set; }

        public DataRole DataRole { get; set; }

        public DateTime MigrateConversationTime { get; set; } = DateTime.MinValue;

        public bool IsMergeMessages { get; set; }

        public double MergeMessageThresHold { get; set; } = 20;

        public bool IsScopeUserHasOneDrive { get; set; } = true;

        public bool IsMigrateChatFilesInOneDrive { get; set; }

        public bool IsMigrateExternalChatMember { get; set; }

        [JsonConverter(typeof(TimeZoneIdConverter))]
        public TimeZoneInfo TimeZone { get; set; } = TimeZoneInfo.Utc;

        public string DateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm";

        public bool ChangeEmojiFormat { get; set; }

        public bool ChangeAttachmentAsLink { get; set; }

        public string FinalDomain { get; set; }

        public string MigrationWave { get; set; }

        public int FileParallelCount { get; set; } = 4;

        public bool UsePlaceHolder { get; set; }

        public ConflictResolution FileConflictResolution { get; set; } = ConflictResolution.New;

        public bool TruncateLongFileName { get; set; }

        // The policy Properties key of the HTML mode: each source chat's history goes as an HTML page into a tab of its
        // destination chat, instead of its members, messages, pins, tabs and files.
        public bool IsMigrateChatAsHtml { get; set; }
    }

    public class TCExceptionEventArgs : ExceptionEventArgs
    {
        public DataObject Container { get; set; }

        public int DataLevel { get; set; }

        public ErrorCodeCenter Error { get; set; }

        public OperationResponse GetOperationResponse()
        {
            return new OperationResponse<DataObject>(Container, Error ?? new ErrorCodeCenter(ErrorCodeCenter.UnexpectedError.Code, Exception?.Message, ErrorCodeCenter.UnexpectedError.CommentKey));
        }
    }

    public class TimeZoneIdConverter : JsonConverter<TimeZoneInfo>
    {
        public override TimeZoneInfo ReadJson(JsonReader reader, Type objectType, TimeZoneInfo existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            string id = reader.Value as string;
            return string.IsNullOrEmpty(id) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(id);
        }

        public override void WriteJson(JsonWriter writer, TimeZoneInfo value, JsonSerializer serializer)
        {
            writer.WriteValue(value?.Id);
        }
    }

    public class TCFactory : DataProviderFactory
    {
        public override object CreateServiceDescriptor(Dictionary<string, object> properties)
        {
            return JObject.FromObject(properties).ToObject<TCServiceDescriptor>();
        }

        public override DataService CreateService(object serviceDescriptor)
        {
            return new TCService((TCServiceDescriptor)serviceDescriptor);
        }
    }

    public class TCService : DataService
    {
        private static readonly AveLogger logger = new AveLogger(typeof(TCService));

        public static readonly object lockObj = new object();

        private static readonly string[] builtInRoles = { "Full Control", "Design", "Edit", "Contribute", "Read", "View Only" };

        private readonly object fileWriteLock = new object();

        public TCService(TCServiceDescriptor descriptor)
        {
            ServiceDescriptor = descriptor;
            DataRole = descriptor.DataRole;
            Store = TenantStore.Open(descriptor.TenantFolder);
            Cache = new TCGlobalCache(this);
        }

        public static bool TopLevelFailed { get; set; }

        internal TenantStore Store { get; }

        public TCGlobalCache Cache { get; }

        public TCServiceDescriptor TCServiceDescriptor
        {
            get
            {
                return ServiceDescriptor as TCServiceDescriptor;
            }
        }

        public TCCredential Credential { get; set; } = new TCCredential();

        public ConcurrentDictionary<string, List<DataItem>> ChatMembersCache { get; } = new ConcurrentDictionary<string, List<DataItem>>(StringComparer.OrdinalIgnoreCase);

        public ConcurrentDictionary<string, List<TCPinnedMessage>> PinnedMessageCache { get; } = new ConcurrentDictionary<string, List<TCPinnedMessage>>(StringComparer.OrdinalIgnoreCase);

        public void SetAPICallBack(Action<HttpRequestMessage, HttpResponseMessage> callback)
        {
            OnAPICalled = callback;
        }

        public override Task<OperationResponse> Validate(Dictionary<string, object> properties)
        {
            bool isSource = DataRole == DataRole.Source;
            string scopeUser = TCServiceDescriptor.ScopeUser ?? (isSource ? TCGlobalCache.SourceUserId : TCGlobalCache.DestinationUserId);
            if (string.IsNullOrEmpty(scopeUser))
            {
                // A tenant-wide pass, such as an analysis, has no scope user.
                return Task.FromResult(new OperationResponse { Result = OperationResult.Success });
            }
            User user = Cache.FindUser(scopeUser);
            if (user == null)
            {
                return Task.FromResult<OperationResponse>(new OperationResponse(ErrorCodeCenter.ScopeUserNotFound));
            }
            string driveFolder = Store.DriveFolder(user.Id);
            // The user has a OneDrive when the tenant folder holds its drive.
            TCServiceDescriptor.IsScopeUserHasOneDrive = Directory.Exists(driveFolder);
            string siteUrl = LocalWeb.PersonalSiteUrl(Store.Domain, user.UserPrincipalName);
            Cache.UserSite = new LocalWeb(siteUrl, driveFolder);
            Drive drive = new Drive { Id = user.Id, WebUrl = siteUrl + "/Documents" };
            Cache.ChatUser = new TCChatUser(user, drive, this);
            if (isSource)
            {
                TCGlobalCache.SourceUserId = user.Id;
                TCGlobalCache.SourceTenantId = Store.TenantId;
            }
            else
            {
                TCGlobalCache.DestinationUserId = user.Id;
                TCGlobalCache.DestinationTenantId = Store.TenantId;
            }
            return Task.FromResult<OperationResponse>(new OperationResponse<DataItem>(Cache.ChatUser));
        }

        public override async IAsyncEnumerable<object> Analyze(Dictionary<string, object> properties)
        {
            if (Cache.ChatUser == null && (await Validate(properties)).Result != OperationResult.Success)
            {
                yield break;
            }
            if (Cache.ChatUser != null)
            {
                yield return Cache.ChatUser;
            }
            foreach (TCChat chat in Cache.ChatUser == null ? Store.GetChats().Select(chat => new TCChat(chat, this)).ToList() : GetChats())
            {
                yield return chat;
                foreach (DataItem item in GetMembers(chat).Cast<DataItem>().Concat(GetMessages(chat)).Concat(GetChatTabs(chat)).Concat(GetPinnedMessages(chat)))
                {
                    yield return item;
                }
            }
        }

        public override Task<OperationResponse<DataItem>> InitializeProperties(DataItem item)
        {
            TCMessageQuery query = item as TCMessageQuery;
            if (query == null)
            {
                return Task.FromResult(new OperationResponse<DataItem>(item));
            }
            bool complete = true;
            foreach (string url in query.Properties.Keys.ToList())
            {
                byte[] bytes = Store.ReadHostedContent(url);
                if (bytes == null)
                {
                    logger.Warn("No hosted content in the tenant folder for {0}.", url);
                    complete = false;
                    continue;
                }
                query.Properties[url] = query.QueryType == TCMessageQuery.CodeSnippetQuery ? Encoding.UTF8.GetString(bytes) : bytes;
            }
            return Task.FromResult(complete ? new OperationResponse<DataItem>(query) : new OperationResponse<DataItem>(query, TCErrorCode.FileCannotDownload));
        }

        public List<TCChat> GetChats()
        {
            return Store.GetChats().Select(chat => new TCChat(chat, this)).Where(chat => !chat.IsLeaved).ToList();
        }

        public List<TCMember> GetMembers(TCChat chat)
        {
            return chat.Members.Select(member => new TCMember(member, this, chat)).ToList();
        }

        public List<TCMessage> GetMessages(TCChat chat)
        {
            List<TCMessage> messages = ReadChatPart(chat, () => Store.GetMessages(chat.Id))
                .Where(message => message.Body != null)
                .OrderBy(message => message.CreateTime)
                .Select(message =>
                {
                    message.ChatId = chat.Id;
                    message.CurrentThreadLastedModifiedTime = message.CurrentThreadLastedModifiedTime ?? message.LastModifiedDateTime ?? message.CreatedDateTime;
                    return new TCMessage(message, this, chat);
                })
                .ToList();
            chat.MessagesCompleteStatus = messages.Count == 0 ? MessagesCompleteType.NoMessages : MessagesCompleteType.Completed;
            return messages;
        }

        public List<TCChatTab> GetChatTabs(TCChat chat)
        {
            return ReadChatPart(chat, () => Store.GetTabs(chat.Id)).Select(tab => new TCChatTab(tab, this, chat)).ToList();
        }

        public List<TCPinnedMessage> GetPinnedMessages(TCChat chat)
        {
            return ReadChatPart(chat, () => chat.PinnedMessages.Value);
        }

        // A part of a chat that its folder cannot give is reported through the wrapper's error event, naming the chat, and read as nothing.
        protected List<T> ReadChatPart<T>(DataObject chat, Func<List<T>> read)
        {
            try
            {
                return read();
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is JsonException)
            {
                logger.Error("Failed to read a part of {0} from the folder: {1}", chat, exception);
                RaiseErrorOccurred(new TCExceptionEventArgs { Container = chat, DataLevel = chat.DataType, Exception = exception });
                return new List<T>();
            }
        }

        // The chat's HTML history page (one per chat, named after the chat), with the Content written before, if any.
        public TCMessageHtml GetMessageHtml(TCChat chat, string name = null)
        {
            TCMessageHtml page = new TCMessageHtml(name ?? chat.Name + ".html", this, chat);
            page.Content = Store.ReadMessageHtml(chat.Id, page.Name);
            return page;
        }

        // Where the page of a destination chat is read from: its file in the tenant folder.
        public string GetMessageHtmlUrl(TCChat chat, string name)
        {
            return Store.MessageHtmlUrl(chat.Id, name);
        }

        public Task<OperationResponse> Write(DataObject item)
        {
            try
            {
                DataObject written = WriteItem(item);
                if (written != null && !ReferenceEquals(written, item.OriginalObject))
                {
                    written.OriginalObject = item.OriginalObject ?? item;
                    written.ActionType = item.ActionType;
                }
                return Task.FromResult<OperationResponse>(new OperationResponse<DataObject>(written ?? item));
            }
            catch (Exception exception)
            {
                logger.Error("Failed to write {0}: {1}", item, exception);
                item.OriginalObject = item.OriginalObject ?? item;
                return Task.FromResult<OperationResponse>(new OperationResponse<DataObject>(item, new ErrorCodeCenter(ErrorCodeCenter.UnexpectedError.Code, exception.Message, ErrorCodeCenter.UnexpectedError.CommentKey)));
            }
        }

        private DataObject WriteItem(DataObject item)
        {
            if (item.ActionType == ActionType.Skip || item.ActionType == ActionType.None)
            {
                return item;
            }
            switch (item)
            {
                case TCChatUser chatUser:
                    return chatUser;
                case TCChat chat:
                    return WriteChat(chat);
                case TCMember member:
                    TeamUser added = Store.AddMember(member.Parent.Id, member.Member);
                    return new TCMember(added, this, member.Parent);
                case TCMessage message:
                    return WriteMessage(message);
                case TCChatTab tab:
                    string tabId = item.ActionType == ActionType.Add ? null : tab.CurrentChatTab?.Id;
                    TeamsTab savedTab = Store.SaveTab(tab.ParentUniqueId, tabId, tab.CreationInfo);
                    return new TCChatTab(savedTab, this, tab.Parent as TCChat);
                case TCPinnedMessage pin:
                    // The plug-in pins by Add, Update or Replace and unpins by Recovery.
                    bool pinned = item.ActionType != ActionType.Recovery;
                    Store.SetPinned(pin.Chat.Id, pin.MessageID, pinned);
                    return new TCPinnedMessage(pin.MessageID, this, pin.Chat) { IsPinned = pinned, LastModifiedTime = DateTime.UtcNow };
                case TCChatFile file:
                    return WriteFile(file);
                case TCMessageHtml page:
                    // The plug-in builds the whole page, so an Update replaces the page written before.
                    Store.SaveMessageHtml(page.Chat.Id, page.Name, page.Content);
                    return GetMessageHtml(page.Chat, page.Name);
                case TCHtmlChat htmlChat:
                    return WriteHtmlChat(htmlChat);
                default:
                    throw new OperationResponseException(new OperationResponse(TCErrorCode.UnsupportedWrite));
            }
        }

        private TCChat WriteChat(TCChat chat)
        {
            if (IsNewAction(chat.ActionType))
            {
                List<TeamUser> members = new List<TeamUser>(chat.Members);
                if (!members.Any(member => string.Equals(member.UserId ?? member.UserPrincipalName, Cache.ServiceAccount.Id, StringComparison.OrdinalIgnoreCase) || string.Equals(member.UserPrincipalName, Cache.ServiceAccount.UserPrincipalName, StringComparison.OrdinalIgnoreCase)))
                {
                    members.Insert(0, new TeamUser { UserId = Cache.ServiceAccount.Id, Roles = new List<string> { "owner" } });
                }
                return new TCChat(Store.CreateChat(chat.Chat, members), this);
            }
            Chat updated = Store.UpdateChatTopic(chat.Id, chat.Chat.Topic);
            return new TCChat(updated, this);
        }

        // The chat must exist; its HTML tab is added, or updated in place.
        private TCHtmlChat WriteHtmlChat(TCHtmlChat htmlChat)
        {
            Chat chat = Store.FindChat(htmlChat.Chat.Id) ?? throw new OperationResponseException(new OperationResponse(TCErrorCode.ChatNotFound));
            TeamsTab tab = htmlChat.HtmlChatTab;
            TeamTabCreationInfo request = new TeamTabCreationInfo { DisplayName = tab.DisplayName, TeamsAppId = string.Format(TCConstant.TeamTabAppUrl, tab.TeamsAppId ?? tab.TeamsApp?.Id), Configuration = tab.Configuration };
            return new TCHtmlChat(new TCChat(chat, this), this) { HtmlChatTab = Store.SaveTab(chat.Id, htmlChat.ActionType == ActionType.Add ? null : tab.Id, request) };
        }

        private TCMessage WriteMessage(TCMessage message)
        {
            string chatId = message.Chat?.Id ?? message.Message?.ChatId;
            message.NeedReplacedObjects?.ForEach(replaced => message.RootMessage.Body.Content = replaced.Replace(message.RootMessage.Body.Content));
            // A quoted message is referenced by its posted copy, as Graph takes only a message of the same chat.
            foreach (string sourceId in (message.ReplaceIds ?? new List<string>()).Where(TCMappingCache.Instance.MessageMapping.ContainsKey))
            {
                string destId = TCMappingCache.Instance.MessageMapping[sourceId];
                message.RootMessage.Body.Content = message.RootMessage.Body.Content.Replace("<attachment id=\"" + sourceId + "\">", "<attachment id=\"" + destId + "\">");
                foreach (GraphMessageAttachment attachment in (message.RootMessage.Attachments ?? new List<GraphMessageAttachment>()).Where(attachment => attachment.Id == sourceId))
                {
                    attachment.Id = destId;
                    attachment.Content = attachment.Content?.Replace("\"messageId\":\"" + sourceId + "\"", "\"messageId\":\"" + destId + "\"");
                }
            }
            GraphMessage posted = Store.PostMessage(chatId, message.RootMessage, Cache.ServiceAccount);
            // The posted message joins the message cache for each Teams message it carries, so later steps of the chat find it.
            foreach (TCMessage source in (message.MergedMessages ?? new[] { message }).Where(item => item.OriginalObject is TCMessage))
            {
                GraphMessage sourceMessage = ((TCMessage)source.OriginalObject).Message;
                TMSingleBase<TCMessageCache>.Instance.AddMessageMapping(new TCMessageMappingInfo
                {
                    SrcId = sourceMessage.Id,
                    SrcChatId = ((TCMessage)source.OriginalObject).Chat?.Id,
                    DestId = posted.Id,
                    DestChatId = chatId,
                    SrcCreatedDateTime = sourceMessage.CreateTime.ToString("o"),
                    SrcModifiedDateTime = sourceMessage.LastModifiedDateTime,
                    SrcLastEditedDateTime = sourceMessage.LastEditedDateTime,
                    DstCreateDateTime = posted.CreatedDateTime,
                    DstModifiedDateTime = posted.LastModifiedDateTime
                });
            }
            // Each message merged into the post now stands for the posted message, whose id and times the mappings take.
            foreach (TCMessage merged in message.MergedMessages ?? Enumerable.Empty<TCMessage>())
            {
                merged.Id = posted.Id;
                merged.Message = posted;
            }
            TCMessage result = new TCMessage(posted, this, message.Chat)
            {
                RootMessage = message.RootMessage,
                MergedMessages = message.MergedMessages,
                RelyMessages = message.RelyMessages,
                ReplaceIds = message.ReplaceIds,
                CurrentThreadPostTime = message.CurrentThreadPostTime,
                CurrentThreadLastedModifiedTime = message.CurrentThreadLastedModifiedTime
            };
            return result;
        }

        // Puts the downloaded content into the archived chat files folder of the chat user's drive, with the file's times,
        // author, editor and permissions in its side-car. A new file whose name another item holds gets the plugins' "name(id).ext".
        private TCChatFile WriteFile(TCChatFile file)
        {
            LocalWeb web = Cache.UserSite as LocalWeb ?? throw new InvalidOperationException("The chat user's drive is not known before the destination is validated.");
            if (string.IsNullOrEmpty(file.DownloadURL) || !File.Exists(file.DownloadURL))
            {
                throw new FileNotFoundException("The downloaded content of " + file.Name + " is not found.", file.DownloadURL);
            }
            Guid uniqueId = Guid.TryParse(file.UniqueId, out Guid parsed) ? parsed : HashCodeHelper.StringHash(file.UniqueId ?? file.Name);
            string folderUrl = Cache.PackageData.ReturnRelativeUrl();
            lock (fileWriteLock)
            {
                string name = file.Name;
                string path = web.LocalPath(folderUrl + "/" + name);
                if (IsNewAction(file.ActionType) && File.Exists(path) && new LocalFile(web, path).UniqueId != uniqueId)
                {
                    name = RenamedFileName(name, file.OriginalObject?.Id ?? file.Id);
                    path = web.LocalPath(folderUrl + "/" + name);
                    if (File.Exists(path) && new LocalFile(web, path).UniqueId != uniqueId)
                    {
                        throw new IOException("Another file already holds " + folderUrl + "/" + name + ".");
                    }
                }
                string replacedUrl = null;
                if (Cache.AllListItmes.TryGetValue(uniqueId.ToString("D").ToLower(), out SPFileStub previous) && !string.Equals(web.LocalPath(previous.FullUrl), path, StringComparison.Ordinal))
                {
                    LocalItemMetadata.Delete(web.LocalPath(previous.FullUrl));
                    replacedUrl = previous.FullUrl;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Stream content = OpenDownloadedContent(file))
                using (FileStream output = File.Create(path))
                {
                    content.CopyTo(output);
                }
                DateTime created = LocalItemMetadata.ToWholeSeconds(file.Created?.UtcDateTime ?? DateTime.UtcNow);
                DateTime modified = LocalItemMetadata.ToWholeSeconds(file.Modified?.UtcDateTime ?? created);
                File.SetLastWriteTimeUtc(path, modified);
                List<string> failedUsers = string.IsNullOrEmpty(file.FailedUserComment) ? new List<string>() : new List<string> { file.FailedUserComment };
                List<AveRoleAssignmentInfo> roleAssignments = ValidRoleAssignments(file, failedUsers);
                new LocalItemMetadata
                {
                    UniqueId = uniqueId,
                    TimeCreated = created,
                    TimeLastModified = modified,
                    Level = (int)SPFile.SPFileLevel.Published,
                    CreatedBy = file.Creator,
                    ModifiedBy = file.Modifier ?? file.Creator,
                    RoleAssignments = roleAssignments,
                    RoleDefinitions = file.RoleInfos,
                    Members = file.MembersInfor
                }.Write(path);
                LocalFile uploaded = new LocalFile(web, path);
                Cache.RecordListItem(uploaded, replacedUrl);
                string failedUserComment = string.Join(",", failedUsers);
                return new TCChatFile(this, uploaded.Name)
                {
                    Id = uniqueId.ToString("D"),
                    UniqueId = uniqueId.ToString("D"),
                    FullPath = web.Url + "/" + uploaded.Url,
                    WebUrl = web.Url + "/" + uploaded.Url,
                    Size = new FileInfo(path).Length,
                    Created = new DateTimeOffset(created),
                    Modified = new DateTimeOffset(modified),
                    SecurityHashString = file.SecurityHashString,
                    HasRenamed = file.HasRenamed || name != file.Name,
                    ChangedEx = name != file.Name ? file.ChangedEx | ChangedEx.ChangedName : file.ChangedEx,
                    Creator = file.Creator,
                    Modifier = file.Modifier ?? file.Creator,
                    MembersInfor = file.MembersInfor,
                    RoleAssignments = roleAssignments,
                    RoleInfos = file.RoleInfos,
                    FailedUserComment = failedUserComment,
                    Status = (int)(failedUserComment.Length == 0 ? MigrationStatus.Finished : MigrationStatus.SecurityFailed)
                };
            }
        }

        // Slack downloads are kept encrypted with the job's key; other downloads are plain.
        private static Stream OpenDownloadedContent(TCChatFile file)
        {
            FileStream stream = File.OpenRead(file.DownloadURL);
            return file.SlackFile == null ? stream : new EncryptionStream(stream, TCGlobalCache.EncryptionKey, false);
        }

        // An assignment keeps a role the file's role definitions or the site's built-in roles hold; the others are reported by login.
        private static List<AveRoleAssignmentInfo> ValidRoleAssignments(TCChatFile file, List<string> failedUsers)
        {
            HashSet<string> roles = new HashSet<string>(builtInRoles, StringComparer.OrdinalIgnoreCase);
            roles.UnionWith((file.RoleInfos ?? new List<AveRoleInfo>()).Select(role => role.Name).Where(role => role != null));
            List<AveRoleAssignmentInfo> valid = new List<AveRoleAssignmentInfo>();
            foreach (AveRoleAssignmentInfo assignment in file.RoleAssignments ?? new List<AveRoleAssignmentInfo>())
            {
                string login = assignment.MemberLoginName ?? file.MembersInfor?.FirstOrDefault(member => member.Id == assignment.PrincipalId)?.Login;
                if (assignment.RoleName == null || !roles.Contains(assignment.RoleName))
                {
                    logger.Warn("The role {0} of {1} on {2} is not defined in the site.", assignment.RoleName, login ?? assignment.PrincipalId.ToString(), file.Name);
                    failedUsers.Add(login ?? assignment.PrincipalId.ToString());
                    continue;
                }
                valid.Add(new AveRoleAssignmentInfo { PrincipalId = assignment.PrincipalId, MemberLoginName = login, RoleName = assignment.RoleName });
            }
            return valid;
        }

        private static string RenamedFileName(string name, string id)
        {
            int extension = name.LastIndexOf('.');
            return extension < 0 ? name + "(" + id + ")" : name.Substring(0, extension) + "(" + id + ")" + name.Substring(extension);
        }

        private static bool IsNewAction(ActionType actionType)
        {
            return actionType == ActionType.Add || actionType == ActionType.Create || actionType == ActionType.New;
        }
    }
}
