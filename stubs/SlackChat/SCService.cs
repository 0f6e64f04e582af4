// Stands in for Data.Wrapper.SlackChat.SCService, SCServiceDescriptor and SCFactory: the Slack data provider, reading the scope user's direct and group direct messages from a Slack export folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json.Linq;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.Cryptography;
using RalmeNo.GCommon.Utility.Cryptography.Encryption;
using RalmeNo.Migration.Contract.Contract.Object.SlackChat;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Data.Wrapper.SlackChat
{
    public class SCServiceDescriptor : TCServiceDescriptor
    {
        public string ExportPath { get; set; }

        public string DomainAndUserName { get; set; }

        public string Password { get; set; }

        public int DownloadTimeOutMinutes { get; set; } = 30;

        public bool IgnoreSecurityException { get; set; }
    }

    // Builds the Slack source from the job's properties: the connection (export folder, account) and the scope user.
    public class SCFactory : DataProviderFactory
    {
        public override object CreateServiceDescriptor(Dictionary<string, object> properties)
        {
            SCServiceDescriptor descriptor = JObject.FromObject(properties).ToObject<SCServiceDescriptor>();
            SlackChatConnectionContent connection = properties[CommonSchema.SourceConnection].ParseObject<SlackChatConnectionContent>();
            descriptor.ExportPath = connection.Path;
            descriptor.DomainAndUserName = connection.DomainAndUserName;
            descriptor.Password = CryptoUtil.ConvertBytesToString(CspCommunicationWrapper.UnWrapKey(connection.Password));
            if (properties.TryGetValue(CommonSchema.SourceScopeUserName, out object scopeUser) && scopeUser != null)
            {
                descriptor.ScopeUser = scopeUser.ToString();
            }
            return descriptor;
        }

        public override DataService CreateService(object serviceDescriptor)
        {
            return new SCService((SCServiceDescriptor)serviceDescriptor);
        }
    }

    public class SCService : TCService
    {
        private static readonly AveLogger logger = new AveLogger(typeof(SCService));

        private static readonly ErrorCodeCenter MessageNotFound = new ErrorCodeCenter("SC-0001", "The message is not in the Slack export.", "SC_MessageNotFound");

        // OneDrive name -> the id of the file that took it: the chat user's files all land in one folder.
        private readonly ConcurrentDictionary<string, string> fileNames = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public SCService(SCServiceDescriptor descriptor) : base(WithTenantFolder(descriptor))
        {
            SlackChatService = new SlackChatService(descriptor.DomainAndUserName, descriptor.Password, descriptor.ExportPath);
            SlackChatService.EncryptionStreamFactory = (stream, key) => new EncryptionStream(stream, key.ToString());
            Cache = new SCCache(this);
        }

        public SlackChatService SlackChatService { get; }

        public new SCCache Cache { get; }

        public SCServiceDescriptor CurrentService
        {
            get
            {
                return ServiceDescriptor as SCServiceDescriptor;
            }
        }

        public override Task<OperationResponse> Validate(Dictionary<string, object> properties)
        {
            string exportPath = CurrentService.ExportPath;
            if (string.IsNullOrEmpty(exportPath) || !Directory.Exists(exportPath))
            {
                logger.Error("The Slack export folder is not found: {0}.", exportPath);
                return Task.FromResult(new OperationResponse(TCErrorCode.SCExportDataFormatInvalid));
            }
            if ((!ExportFileExists("users.json") && !ExportFileExists("org_users.json"))
                || (!ExportFileExists("dms.json") && !ExportFileExists("mpims.json")))
            {
                logger.Warn("The Slack export folder {0} has no users.json or org_users.json, or no dms.json or mpims.json.", exportPath);
                return Task.FromResult(new OperationResponse(TCErrorCode.SCExportDataFormatInvalid));
            }
            SlackChatService.ConnectPath();
            SlackChatService.ResetUsersJsonName();
            string scopeUser = CurrentService.ScopeUser ?? TCGlobalCache.SourceUserId;
            User user = Cache.FindUser(scopeUser);
            if (user == null)
            {
                logger.Error("The scope user {0} is not in the Slack export.", scopeUser);
                return Task.FromResult(new OperationResponse(ErrorCodeCenter.ScopeUserNotFound));
            }
            Cache.ChatUser = new SCChatUser(user, this);
            TCGlobalCache.SourceUserId = user.Id;
            TCGlobalCache.SourceTenantId = user.TeamId;
            return Task.FromResult<OperationResponse>(new OperationResponse<DataItem>(Cache.ChatUser));
        }

        public override async IAsyncEnumerable<object> Analyze(Dictionary<string, object> properties)
        {
            if (Cache.ChatUser == null && (await Validate(properties)).Result != OperationResult.Success)
            {
                yield break;
            }
            yield return Cache.ChatUser;
            foreach (SCChat chat in GetChats())
            {
                yield return chat;
                foreach (DataItem item in GetMembers(chat).Cast<DataItem>().Concat(GetMessages(chat)).Concat(GetChatFiles(chat)))
                {
                    yield return item;
                }
            }
        }

        public override Task<OperationResponse<DataItem>> InitializeProperties(DataItem item)
        {
            switch (item)
            {
                case SCMessage message:
                    return Task.FromResult(LoadMessage(message));
                case SCChatFile chatFile:
                    return Task.FromResult(LoadChatFile(chatFile));
                default:
                    return Task.FromResult(new OperationResponse<DataItem>(item));
            }
        }

        // The scope user's direct messages (dms.json) and group direct messages (mpims.json).
        public new List<SCChat> GetChats()
        {
            string userId = Cache.ChatUser?.Id;
            List<SCChat> chats = new List<SCChat>();
            chats.AddRange(SlackChatService.GetDirectMessages()
                .Where(directMessage => IsMember(directMessage.Members, userId))
                .Select(directMessage => new SCOneOnOneChat(directMessage, this)));
            chats.AddRange(SlackChatService.GetMultiPartyDirectMessages()
                .Where(groupMessage => IsMember(groupMessage.Members, userId))
                .Select(groupMessage => new SCChat(groupMessage, this)));
            return chats;
        }

        public List<SCMember> GetMembers(SCChat chat)
        {
            return chat.Members.Select(member => new SCMember(member, chat)).ToList();
        }

        public List<SCMessage> GetMessages(SCChat chat)
        {
            List<SCMessage> messages = ReadChatPart(chat, () => SlackChatService.GetMessages(chat.Id)).Select(message => new SCMessage(message, this, chat)).ToList();
            chat.MessagesCompleteStatus = messages.Count == 0 ? MessagesCompleteType.Complete : MessagesCompleteType.Partial;
            return messages;
        }

        // The files the scope user shared in the chat, each once, by id, as the newest message of the chat shows it: they go to
        // the scope user's OneDrive, where the messages link them; another member's files go to that member's OneDrive in their own job.
        public List<SCChatFile> GetChatFiles(SCChat chat)
        {
            return ReadChatPart(chat, () => SlackChatService.GetMessages(chat.Id))
                .SelectMany(message => (message.Files ?? new List<File>()).Concat((message.Attachments ?? new List<Attachment>()).SelectMany(attachment => attachment.Files ?? new List<File>())))
                .Where(file => !string.IsNullOrEmpty(file.Id) && !file.IsDeleted() && string.Equals(file.UserId, Cache.ChatUser?.Id, StringComparison.OrdinalIgnoreCase))
                .GroupBy(file => file.Id, StringComparer.OrdinalIgnoreCase)
                .Select(group => new SCChatFile(group.Last(), this, chat))
                .ToList();
        }

        public SCMessageHtml GetMessageHtml(SCChat chat)
        {
            return new SCMessageHtml(chat);
        }

        private OperationResponse<DataItem> LoadMessage(SCMessage message)
        {
            MessageBase found = SCMessageCache.Instance.GetMessage(message.Chat, message.Message?.Timestamp);
            if (found == null)
            {
                logger.Warn("The message {0} is not in the conversation {1} of the Slack export.", message.Message?.Timestamp, message.Chat?.Id);
                return new OperationResponse<DataItem>(message, MessageNotFound);
            }
            return new OperationResponse<DataItem>(new SCMessage(found, this, message.Chat));
        }

        private OperationResponse<DataItem> LoadChatFile(SCChatFile chatFile)
        {
            File file = SlackChatService.GetFile(chatFile.Id);
            if (file == null)
            {
                logger.Warn("The file {0} is not in the Slack export.", chatFile.Id);
                return new OperationResponse<DataItem>(chatFile, TCErrorCode.FileCannotDownload);
            }
            chatFile.Initialize(file, this);
            return new OperationResponse<DataItem>(chatFile);
        }

        // True when the name is free or already this file's.
        internal bool ClaimFileName(string name, string fileId)
        {
            return string.Equals(fileNames.GetOrAdd(name, fileId), fileId, StringComparison.OrdinalIgnoreCase);
        }

        private bool ExportFileExists(string fileName)
        {
            return System.IO.File.Exists(Path.Combine(CurrentService.ExportPath, fileName));
        }

        private static bool IsMember(List<string> members, string userId)
        {
            return userId != null && members != null && members.Any(member => string.Equals(member, userId, StringComparison.OrdinalIgnoreCase));
        }

        // The Teams provider this one derives from opens a tenant folder; the export folder stands as its (chat-less) tenant.
        private static SCServiceDescriptor WithTenantFolder(SCServiceDescriptor descriptor)
        {
            if (!Directory.Exists(descriptor.ExportPath ?? string.Empty))
            {
                throw new DirectoryNotFoundException("The Slack export folder is not found: " + descriptor.ExportPath);
            }
            descriptor.TenantFolder = descriptor.TenantFolder ?? descriptor.ExportPath;
            descriptor.DataRole = DataRole.Source;
            return descriptor;
        }
    }
}
