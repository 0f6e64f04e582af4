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
using Data.Wrapper.Teams;
using Newtonsoft.Json.Linq;
using RalmeNo.GCommon;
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

        public string TimeZone { get; set; } = "UTC";

        public string DateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm";

        public bool ChangeEmojiFormat { get; set; }

        public bool ChangeAttachmentAsLink { get; set; }

        public string FinalDomain { get; set; }

        public string MigrationWave { get; set; }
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
            User user = Cache.FindUser(scopeUser);
            if (user == null)
            {
                return Task.FromResult<OperationResponse>(new OperationResponse(ErrorCodeCenter.ScopeUserNotFound));
            }
            string driveFolder = Store.DriveFolder(user.Id);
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
            yield return Cache.ChatUser;
            foreach (TCChat chat in GetChats())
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
            return Store.GetMessages(chat.Id)
                .Where(message => message.Body != null)
                .OrderBy(message => message.CreateTime)
                .Select(message =>
                {
                    message.ChatId = chat.Id;
                    message.CurrentThreadLastedModifiedTime = message.CurrentThreadLastedModifiedTime ?? message.LastModifiedDateTime ?? message.CreatedDateTime;
                    return new TCMessage(message, this, chat);
                })
                .ToList();
        }

        public List<TCChatTab> GetChatTabs(TCChat chat)
        {
            return Store.GetTabs(chat.Id).Select(tab => new TCChatTab(tab, this, chat)).ToList();
        }

        public List<TCPinnedMessage> GetPinnedMessages(TCChat chat)
        {
            return chat.PinnedMessages.Value;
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
                    bool pinned = item.ActionType != ActionType.Recovery && pin.IsPinned;
                    Store.SetPinned(pin.Chat.Id, pin.MessageID, pinned);
                    return new TCPinnedMessage(pin.MessageID, this, pin.Chat) { IsPinned = pinned, LastModifiedTime = DateTime.UtcNow };
                case TCChatFile file:
                    return WriteFile(file);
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

        private TCMessage WriteMessage(TCMessage message)
        {
            string chatId = message.Chat?.Id ?? message.Message?.ChatId;
            GraphMessage posted = Store.PostMessage(chatId, message.RootMessage, Cache.ServiceAccount);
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

        private TCChatFile WriteFile(TCChatFile file)
        {
            TCChatFile source = file.OriginalObject as TCChatFile;
            string localPath = source?.FullPath ?? file.FullPath;
            using (FileStream stream = File.OpenRead(localPath))
            {
                IAveFile uploaded = SPService.UploadFileStream(Cache.UserSite, stream, new Uri(Cache.ChatUser.UserDrive.WebUrl).AbsolutePath + "/" + TCConstant.ChatFilesFolder, file.Name).GetAwaiter().GetResult();
                return new TCChatFile(uploaded.Name, uploaded.Url, this) { WebUrl = Cache.UserSite.Url + "/" + uploaded.Url };
            }
        }

        private static bool IsNewAction(ActionType actionType)
        {
            return actionType == ActionType.Add || actionType == ActionType.Create || actionType == ActionType.New;
        }
    }
}
