// Stands in for the Teams wrapper's data objects (Data.Wrapper.TeamChat.TCContainer, TCItem, TCChat, TCChatUser, TCMember, TCMessage, TCPinnedMessage, TCChatTab, TCChatFile, TCMessageHtml, TCHtmlChat, TCMessageQuery, TCChatFactory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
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

        public MessagesCompleteType MessagesCompleteStatus { get; set; }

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
            return Teams.TMSingleBase<TCMessageCache>.Instance.ChatMessageMappingDBCache
                .Where(mapping => string.Equals(mapping.SrcChatId, Id, StringComparison.OrdinalIgnoreCase))
                .Select(mapping => time(mapping).ToUniversalTime())
                .DefaultIfEmpty(DateTime.MinValue)
                .Max();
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
        public TCChatFile(string name, string fullPath, TCService service)
        {
            TCService = service;
            DataService = service;
            Id = fullPath;
            UniqueId = fullPath;
            Name = name;
            FullPath = fullPath;
            DataType = (int)TCObjectLevel.ChatFile;
        }

        public string WebUrl { get; set; }

        public long Size { get; set; }
    }

    public class TCMessageHtml : TCItem
    {
        public TCMessageHtml(string name, TCService service, TCChat chat)
        {
            TCService = service;
            DataService = service;
            Chat = chat;
            Id = (chat?.Id ?? string.Empty) + "/" + name;
            UniqueId = Id;
            Name = name;
            FullPath = (chat?.FullPath ?? string.Empty) + "\\" + name;
            DataType = (int)TCObjectLevel.MessageHtml;
        }

        [JsonIgnore]
        public TCChat Chat { get; set; }

        public string Content { get; set; }

        public DateTime LastModifiedTime { get; set; }

        public DateTime GetLastModiedTime()
        {
            return LastModifiedTime;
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
        public const int HostedContentQuery = 15001;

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
