// Stands in for the Teams wrapper's data objects (Data.Wrapper.TeamChat.TCContainer, TCItem, TCChat, TCChatUser, TCMember, TCMessage, TCPinnedMessage, TCChatTab, TCChatFile, TCMessageHtml, TCHtmlChat, TCMessageQuery, TCChatFactory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat.SPMT;
using Newtonsoft.Json;
using RalmeNo.GCommon.Utility;
using RalmeNo.Wrapper.Common;
using Util.Graph;

namespace Data.Wrapper.TeamChat
{
    public class TCContainer : DataContainer
    {
        [JsonIgnore]
        public TCService TCService { get; set; }

        public bool RecordIn { get; set; } = true;
    }

    public class TCItem : DataItem
    {
        [JsonIgnore]
        public TCService TCService { get; set; }

        public bool RecordIn { get; set; } = true;
    }

    public class TCChatUser : TCContainer
    {
        public TCChatUser(User user, Drive drive, TCService service)
        {
            User = user;
            UserDrive = drive;
            TCService = service;
            DataService = service;
            Id = user.Id;
            UniqueId = user.Id;
            Name = user.UserPrincipalName;
            DisplayName = user.DisplayName;
            FullPath = user.UserPrincipalName;
            TenantId = service?.Cache?.TenantId;
            DataType = (int)TCObjectLevel.ChatUser;
        }

        public string TenantId { get; set; }

        public User User { get; set; }

        public Drive UserDrive { get; set; }
    }

    public class TCChat : TCContainer
    {
        public TCChat(Chat chat, TCService service)
        {
            Chat = chat;
            TCService = service;
            DataService = service;
            Id = chat.Id;
            UniqueId = chat.Id;
            Name = string.IsNullOrEmpty(chat.Topic) ? chat.Id : chat.Topic;
            DisplayName = chat.Topic;
            FullPath = (service?.Cache?.ChatUser?.FullPath ?? string.Empty) + "\\" + Name;
            DataType = (int)TCObjectLevel.Chat;
            Members = chat.Members ?? new List<TeamUser>();
            MembersForReport = new List<TeamUser>(Members);
            PinnedMessages = new Lazy<List<TCPinnedMessage>>(LoadPinnedMessages);
        }

        public Chat Chat { get; set; }

        [JsonIgnore]
        public TCChatUser ChatUser
        {
            get
            {
                return TCService?.Cache?.ChatUser;
            }
        }

        public List<TeamUser> Members { get; set; }

        public List<TeamUser> MembersForReport { get; set; }

        public DateTime ChatLastPostTime
        {
            get
            {
                return LastMigrated(mapping => mapping.SrcCreatedDateTime);
            }
        }

        public DateTime ChatLastEditTime
        {
            get
            {
                return LastMigrated(mapping => mapping.SrcLastEditedDateTime);
            }
        }

        // Partial until the service has read the chat's messages.
        public MessagesCompleteType MessagesCompleteStatus { get; set; } = MessagesCompleteType.Partial;

        [JsonIgnore]
        public Lazy<List<TCPinnedMessage>> PinnedMessages { get; set; }

        public bool IsExternalChat
        {
            get
            {
                string tenantId = ChatUser?.TenantId;
                return tenantId != null && Members.Any(member => member.TenantId != null && !string.Equals(member.TenantId, tenantId, StringComparison.OrdinalIgnoreCase));
            }
        }

        public bool IsLeaved
        {
            get
            {
                return !IsMember(ChatUser?.Id);
            }
        }

        public bool IsSALeaved
        {
            get
            {
                return !IsMember(TCService?.Cache?.ServiceAccount?.Id);
            }
        }

        public Task EnsureChat()
        {
            User serviceAccount = TCService.Cache.ServiceAccount;
            if (IsSALeaved)
            {
                TeamUser added = TCService.Store.AddMember(Id, new TeamUser { UserId = serviceAccount.Id, Roles = new List<string> { "owner" } });
                Members.Add(added);
            }
            return Task.CompletedTask;
        }

        public Task<GraphMessage> GetMessage(string messageId)
        {
            return Task.FromResult(TCService.Store.GetMessages(Id).FirstOrDefault(message => string.Equals(message.Id, messageId, StringComparison.OrdinalIgnoreCase)));
        }

        public (bool?, OperationResponse) IsChatWithApp()
        {
            List<TeamUser> others = Members.Where(member => !string.Equals(member.UserId, ChatUser?.Id, StringComparison.OrdinalIgnoreCase)).ToList();
            if (Chat.ChatType == ChatType.OneOnOne && others.Count > 0 && others.All(member => TCService.Cache.FindUser(member.UserId) == null && string.IsNullOrEmpty(member.Email)))
            {
                return (true, null);
            }
            return (false, null);
        }

        private DateTime LastMigrated(Func<TCMessageMappingInfo, string> time)
        {
            return TCMessageCache.Instance.LastMigrated(Id, mapping => time(mapping).ToUniversalTime());
        }

        private bool IsMember(string userId)
        {
            return userId != null && Members.Any(member => string.Equals(member.UserId, userId, StringComparison.OrdinalIgnoreCase));
        }

        private List<TCPinnedMessage> LoadPinnedMessages()
        {
            return TCService.Store.GetPinnedMessages(Id).Select(pin =>
            {
                GraphMessage message = pin["message"]?.ToObject<GraphMessage>() ?? new GraphMessage();
                return new TCPinnedMessage(message.Id, TCService, this)
                {
                    IsPinned = true,
                    LastModifiedTime = message.LastModifiedTime,
                    UniqueId = (string)pin["id"]
                };
            }).ToList();
        }
    }

    public class TCMember : TCItem
    {
        public TCMember(TeamUser member, TCService service, TCChat parent)
        {
            Member = member;
            TCService = service;
            DataService = service;
            Parent = parent;
            Id = member.UserId ?? member.Id;
            UniqueId = (parent?.Id ?? string.Empty) + (member.UserId ?? member.Id);
            Name = member.Email ?? member.UserPrincipalName ?? member.DisplayName;
            DisplayName = member.DisplayName;
            FullPath = (parent?.FullPath ?? string.Empty) + "\\" + Name;
            DataType = (int)TCObjectLevel.Member;
            VisibleHistoryStartDateTime = member.VisibleHistoryStartDateTime.ToUniversalTime();
        }

        public TCMember(TeamUser member, TCService service, TCChat parent, string userPrincipalName) : this(member, service, parent)
        {
            member.UserPrincipalName = userPrincipalName;
            Name = userPrincipalName ?? Name;
        }

        public TeamUser Member { get; set; }

        [JsonIgnore]
        public TCChat Parent { get; set; }

        public string ParentUniqueId
        {
            get
            {
                return Parent?.UniqueId;
            }
        }

        public DateTime VisibleHistoryStartDateTime { get; set; }

        public bool IsChatUser
        {
            get
            {
                return string.Equals(Member.UserId, TCService?.Cache?.ChatUser?.Id, StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool IsExternalUser
        {
            get
            {
                string tenantId = TCService?.Cache?.TenantId;
                return Member.TenantId != null && tenantId != null && !string.Equals(Member.TenantId, tenantId, StringComparison.OrdinalIgnoreCase);
            }
        }
    }

    public class TCMessage : TCItem
    {
        public TCMessage(GraphMessage message, TCService service, TCChat chat)
        {
            Message = message;
            TCService = service;
            DataService = service;
            Chat = chat;
            Id = message?.Id;
            UniqueId = (chat?.Id ?? string.Empty) + message?.Id;
            Name = message?.Id;
            FullPath = (chat?.FullPath ?? string.Empty) + "\\" + message?.Id;
            DataType = (int)TCObjectLevel.Message;
            CurrentThreadPostTime = message?.CreatedDateTime;
            ReplaceIds = new List<string>();
            RelyMessages = new List<TCMessage>();
        }

        public GraphMessage Message { get; set; }

        [JsonIgnore]
        public TCChat Chat { get; set; }

        public RootMessage RootMessage { get; set; }

        public long Size { get; set; }

        public long MessageSize { get; set; }

        public long FullSize { get; set; }

        public bool isUnspported { get; set; }

        public bool BreakMerge { get; set; }

        public string CurrentThreadPostTime { get; set; }

        public DateTime CurrentThreadLastedModifiedTime { get; set; }

        public List<string> ReplaceIds { get; set; }

        public List<INeedReplacedObject> NeedReplacedObjects { get; set; } = new List<INeedReplacedObject>();

        [JsonIgnore]
        public IEnumerable<TCMessage> MergedMessages { get; set; }

        [JsonIgnore]
        public List<TCMessage> RelyMessages { get; set; }

        public bool CanMerge(List<TCMessage> batch)
        {
            if (batch.Count == 0)
            {
                return true;
            }
            return !batch.Last().BreakMerge && !isUnspported && !batch.Last().isUnspported;
        }
    }

    public class TCPinnedMessage : TCItem
    {
        public TCPinnedMessage(string messageId, TCService service, TCChat chat)
        {
            MessageID = messageId;
            TCService = service;
            DataService = service;
            Chat = chat;
            Id = messageId;
            UniqueId = (chat?.Id ?? string.Empty) + messageId;
            Name = messageId;
            FullPath = (chat?.FullPath ?? string.Empty) + "\\" + messageId;
            DataType = (int)TCObjectLevel.ChatPinMsgs;
        }

        public string MessageID { get; set; }

        [JsonIgnore]
        public TCChat Chat { get; set; }

        public bool IsPinned { get; set; }

        public DateTime LastModifiedTime { get; set; }
    }

    public class TCChatTab : TCItem
    {
        public TCChatTab(TeamsTab tab, TCService service, TCChat parent)
        {
            CurrentChatTab = tab;
            TCService = service;
            DataService = service;
            Parent = parent;
            Id = tab.Id;
            UniqueId = tab.Id;
            Name = tab.DisplayName;
            DisplayName = tab.DisplayName;
            FullPath = (parent?.FullPath ?? string.Empty) + "\\" + tab.DisplayName;
            DataType = (int)TCObjectLevel.ChatTab;
        }

        public TeamsTab CurrentChatTab { get; set; }

        public TeamTabCreationInfo CreationInfo { get; set; }

        [JsonIgnore]
        public DataContainer Parent { get; set; }

        public string ParentUniqueId
        {
            get
            {
                return Parent?.UniqueId;
            }
        }
    }

    public class TCChatFile : TCItem
    {
        public TCChatFile(TCService service, string name)
        {
            TCService = service;
            DataService = service;
            Name = name;
            DisplayName = name;
            DataType = (int)TCObjectLevel.ChatFile;
        }

        // A Slack file: its unique id is the hash of its team and file id, the id that message attachments reference.
        public TCChatFile(TCService service, Util.SlackOfflineAPI.Objects.File slackFile, string name) : this(service, name)
        {
            SlackFile = slackFile;
            Id = HashCodeHelper.StringHash(slackFile.TeamID + slackFile.Id).ToString("D");
            UniqueId = Id;
            Size = slackFile.Size;
            Created = new DateTimeOffset(DateTime.SpecifyKind(slackFile.CreatedTime, DateTimeKind.Utc));
            DateTime? updated = Util.SlackOfflineAPI.Utils.ToDateTime(slackFile.Updated);
            Modified = updated == null ? Created : new DateTimeOffset(DateTime.SpecifyKind(updated.Value, DateTimeKind.Utc));
        }

        public Util.SlackOfflineAPI.Objects.File SlackFile { get; }

        public string WebUrl { get; set; }

        public long Size { get; set; }

        public DateTimeOffset? Created { get; set; }

        public DateTimeOffset? Modified { get; set; }

        // The content file name in a migration package.
        public string FileValue { get; set; }

        public string SecurityHashString { get; set; }

        public bool HasRenamed { get; set; }

        public ChangedEx ChangedEx { get; set; }

        // The local file holding the downloaded content.
        public string DownloadURL { get; set; }

        public AzureUserInfo Creator { get; set; }

        public AzureUserInfo Modifier { get; set; }

        public List<AzureUserInfo> MembersInfor { get; set; } = new List<AzureUserInfo>();

        public string FailedUserComment { get; set; }

        public List<AveRoleAssignmentInfo> RoleAssignments { get; set; }

        public List<AveRoleInfo> RoleInfos { get; set; }

        // The destination copy's permissions stay: its principals that the new set does not name keep their roles.
        public void MergePermissionsFromExistedFile(List<AveRoleAssignmentInfo> existedRoleAssignments)
        {
            if (existedRoleAssignments == null || existedRoleAssignments.Count == 0)
            {
                return;
            }
            RoleAssignments = RoleAssignments ?? new List<AveRoleAssignmentInfo>();
            HashSet<int> principals = new HashSet<int>(RoleAssignments.Select(assignment => assignment.PrincipalId));
            RoleAssignments.AddRange(existedRoleAssignments.Where(assignment => !principals.Contains(assignment.PrincipalId)));
        }
    }

    // One HTML page of a chat's history. A chat has one page, so the page takes its chat's id: the sync token
    // (ChatMigrationHistories) and the id mappings are keyed by chat. Source side: the chat's messages; destination
    // side: the page's Content in the chat's htmlPages folder.
    public class TCMessageHtml : TCItem
    {
        public TCMessageHtml(string name, TCService service, TCChat chat)
        {
            TCService = service;
            DataService = service;
            Chat = chat;
            Id = chat?.Id;
            UniqueId = chat?.Id;
            Name = name;
            DisplayName = name;
            FullPath = (chat?.FullPath ?? string.Empty) + "\\" + name;
            DataType = (int)TCObjectLevel.MessageHtml;
        }

        [JsonIgnore]
        public TCChat Chat { get; set; }

        public string Content { get; set; }

        // The chat's messages posted or edited after lastMessageTime (all of them when it is empty), oldest first.
        public List<GraphMessage> GetMessages(string lastMessageTime)
        {
            DateTime since = lastMessageTime.ToUniversalTime();
            return ReadMessages().Where(message => LastTime(message) > since).OrderBy(message => message.CreateTime).ToList();
        }

        // The time of the chat's last post or edit: the page's sync token.
        public DateTime GetLastModiedTime()
        {
            return ReadMessages().Select(LastTime).DefaultIfEmpty(DateTime.MinValue).Max();
        }

        private List<GraphMessage> ReadMessages()
        {
            return TCService.Store.GetMessages(Chat.Id)
                .Where(message => message.Body != null)
                .Select(message =>
                {
                    message.ChatId = Chat.Id;
                    message.Attachments = message.Attachments ?? new List<GraphMessageAttachment>();
                    message.Mentions = message.Mentions ?? new List<GraphMention>();
                    return message;
                })
                .ToList();
        }

        private static DateTime LastTime(GraphMessage message)
        {
            DateTime edited = message.LastEditedDateTime.ToUniversalTime();
            return edited > message.CreateTime ? edited : message.CreateTime;
        }
    }

    public class TCHtmlChat : TCItem
    {
        public TCHtmlChat(TCChat chat, TCService service)
        {
            Chat = chat;
            TCService = service;
            DataService = service;
            Id = chat?.Id;
            UniqueId = chat?.Id;
            Name = chat?.Name;
            FullPath = chat?.FullPath;
            DataType = (int)TCObjectLevel.HtmlChat;
        }

        [JsonIgnore]
        public TCChat Chat { get; set; }

        public TeamsTab HtmlChatTab { get; set; }
    }

    public class TCMessageQuery : DataItem
    {
        public const int CodeSnippetQuery = 15002;

        public TCMessageQuery(int queryType)
        {
            QueryType = queryType;
            DataType = queryType;
        }

        public int QueryType { get; }

        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }

    public static class TCChatFactory
    {
        public static TCChat CreateChat(Chat chat, TCService service)
        {
            return new TCChat(chat, service);
        }
    }
}
