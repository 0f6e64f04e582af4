// Stands in for the Google Chat wrapper's data objects (Data.Wrapper.GoogleChat.GCContainer, GCSpace, ChatMember, GCMember, GCMessage, GCMention, GCLink, LinkType, ChatAttachment, Card, GCChatFile, GCUser, GCChatUser, GCMessageHtml, GCHtmlChat).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Data.Wrapper.TeamChat;
using Data.Wrapper.TeamChat.SPMT;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using RalmeNo.Wrapper.Common;
using RalmeNo.GoogleMigration.GSuite.Admin;
using Util.Graph;

namespace Data.Wrapper.GoogleChat
{
    public enum LinkType
    {
        WebLink = 0,
        MessageLink = 1,
        AttachedFile = 2,
        DriveFile = 3
    }

    public class GCContainer : DataContainer
    {
        [JsonIgnore]
        public GCService GCService { get; set; }
    }

    public class GCSpace : GCContainer
    {
        public const string DirectMessage = "DIRECT_MESSAGE";

        public GCSpace(string spaceName, string displayName, string spaceType, GCService service)
        {
            Id = spaceName ?? throw new ArgumentNullException(nameof(spaceName));
            UniqueId = spaceName;
            SpaceType = spaceType;
            Title = displayName;
            Name = displayName;
            FullPath = spaceName;
            GCService = service;
            DataService = service;
            DataType = (int)TCObjectLevel.Chat;
        }

        public string SpaceType { get; set; }

        public string Title { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime LastActiveTime { get; set; }

        public List<ChatMember> Members { get; set; } = new List<ChatMember>();

        public string ExtendProperty { get; set; }

        public string EscapedTitle
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Title) || SpaceType == DirectMessage)
                {
                    return null;
                }
                string title = Regex.Replace(Title, @"[\s\p{C}]+", " ").Trim();
                return title.Length > 250 ? title.Substring(0, 250) : title;
            }
        }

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
                return LastMigrated(mapping => mapping.SrcLastEditedDateTime ?? mapping.SrcModifiedDateTime ?? mapping.SrcCreatedDateTime);
            }
        }

        private DateTime LastMigrated(Func<TCMessageMappingInfo, string> time)
        {
            return TCMessageCache.Instance.LastMigrated(Id, mapping => time(mapping).ToUniversalTime());
        }
    }

    public class ChatMember
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public string Role { get; set; }

        public bool IsGroupMember { get; set; }
    }

    public class GCMember : DataItem
    {
        public GCMember(ChatMember member, GCSpace parent)
        {
            Member = member ?? throw new ArgumentNullException(nameof(member));
            Parent = parent ?? throw new ArgumentNullException(nameof(parent));
            Id = member.Id;
            UniqueId = parent.Id + "/members/" + member.Id;
            Name = member.Email ?? member.DisplayName ?? member.Id;
            DisplayName = member.DisplayName;
            FullPath = parent.FullPath + "/members/" + member.Id;
            GCService = parent.GCService;
            DataService = parent.GCService;
            DataType = (int)TCObjectLevel.Member;
        }

        public ChatMember Member { get; }

        [JsonIgnore]
        public GCSpace Parent { get; }

        public string ParentUniqueId
        {
            get
            {
                return Parent.Id;
            }
        }

        public bool IsGroupMember
        {
            get
            {
                return Member.IsGroupMember;
            }
        }

        [JsonIgnore]
        public GCService GCService { get; set; }
    }

    public class GCMention
    {
        public GoogleUser User { get; set; }

        public string UserId { get; set; }

        public string OriginMentionTextWithDisplayName { get; set; }

        public string OriginMentionTextWithoutAt { get; set; }
    }

    public class GCLink
    {
        public string Id { get; set; }

        public string OriginalText { get; set; }

        public bool IsFormattedLink { get; set; }

        public LinkType Type { get; set; }

        public string SpaceId { get; set; }

        public string MessageId { get; set; }

        public string DriveFileId { get; set; }
    }

    public class Card
    {
        public string Title { get; set; }

        public string SubTitle { get; set; }
    }

    public class ChatAttachment
    {
        private static readonly Regex invalidNameCharacters = new Regex(@"[""*:<>?/\\|#%\p{C}]", RegexOptions.Compiled);

        public ChatAttachment(string uniqueId, string name)
        {
            UniqueId = uniqueId ?? throw new ArgumentNullException(nameof(uniqueId));
            Name = string.IsNullOrWhiteSpace(name) ? uniqueId : name;
            string safeName = GetNameForGraphAttachment(Name);
            Name_Mig = Path.GetFileNameWithoutExtension(safeName) + "(" + uniqueId + ")" + Path.GetExtension(safeName);
            Name_Mig_WithoutId = safeName;
        }

        public string UniqueId { get; }

        public string Name { get; }

        public string ResourceName { get; set; }

        public string DataResourceName { get; set; }

        public string Name_Mig { get; set; }

        public string Name_Mig_WithoutId { get; set; }

        public string DriveFileId { get; set; }

        public string ContentType { get; set; }

        public string PreviewContentType { get; set; }

        public string GetNameForGraphAttachment(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            return invalidNameCharacters.Replace(name, "_").Trim().TrimEnd('.');
        }

        public IEnumerable<string> GetContentIds()
        {
            return new[] { DataResourceName, DriveFileId, GoogleChatStore.LastSegment(ResourceName), UniqueId };
        }
    }

    public class GCMessage : DataItem
    {
        public GCMessage(string messageName, GCSpace space)
        {
            Id = messageName ?? throw new ArgumentNullException(nameof(messageName));
            Space = space ?? throw new ArgumentNullException(nameof(space));
            UniqueId = messageName;
            Name = GoogleChatStore.LastSegment(messageName);
            FullPath = messageName;
            GCService = space.GCService;
            DataService = space.GCService;
            DataType = (int)TCObjectLevel.Message;
        }

        [JsonIgnore]
        public GCSpace Space { get; }

        [JsonIgnore]
        public GCService GCService { get; set; }

        public string ThreadId { get; set; }

        public GoogleUser Sender { get; set; }

        public string FormattedText { get; set; }

        public string PlainText { get; set; }

        public DateTime ChatLastPostTime { get; set; }

        public DateTime ChatLastEditTime { get; set; }

        public string QuotedMessageId { get; set; }

        public List<GCMention> Mentions { get; set; } = new List<GCMention>();

        public List<GCLink> Links { get; set; } = new List<GCLink>();

        public List<ChatAttachment> Attachments { get; set; } = new List<ChatAttachment>();

        public List<string> AttachedGifs { get; set; } = new List<string>();

        public List<Card> Cards { get; set; } = new List<Card>();

        public long Size { get; set; }
    }

    public class GCChatFile : DataItem
    {
        private const string ReadRole = "Read";

        private const string EditRole = "Edit";

        public GCChatFile(ChatAttachment attachment, GCMessage message, string contentLocation)
        {
            Attachment = attachment ?? throw new ArgumentNullException(nameof(attachment));
            Message = message ?? throw new ArgumentNullException(nameof(message));
            Id = attachment.UniqueId;
            UniqueId = attachment.UniqueId;
            Name = attachment.Name_Mig_WithoutId;
            Name_Mig = attachment.Name_Mig;
            FullPath = attachment.ResourceName ?? message.Id + "/attachments/" + attachment.UniqueId;
            Created = new DateTimeOffset(DateTime.SpecifyKind(message.ChatLastPostTime, DateTimeKind.Utc));
            Modified = new DateTimeOffset(DateTime.SpecifyKind(message.ChatLastEditTime, DateTimeKind.Utc));
            CreatedBy = message.Sender?.Id;
            ModifiedBy = message.Sender?.Id;
            ContentLocation = contentLocation;
            GCService = message.GCService;
            DataService = message.GCService;
            DataType = (int)TCObjectLevel.ChatFile;
        }

        [JsonIgnore]
        public ChatAttachment Attachment { get; }

        [JsonIgnore]
        public GCMessage Message { get; }

        [JsonIgnore]
        public GCService GCService { get; set; }

        public string Name_Mig { get; set; }

        public long Size { get; set; }

        public DateTimeOffset? Created { get; set; }

        public DateTimeOffset? Modified { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }

        public string SecurityHashString { get; set; }

        public bool NeedRename { get; set; }

        public string ContentLocation { get; set; }

        public ChangedEx ChangedEx { get; set; }

        // The space's members can open what was shared in it: the sender may edit it, the others read it.
        public List<AveRoleAssignmentInfo> RoleAssigns
        {
            get
            {
                return Message.Space.Members
                    .Where(member => !member.IsGroupMember && !string.IsNullOrEmpty(member.Id))
                    .Select(member => new AveRoleAssignmentInfo { MemberLoginName = member.Id, RoleName = member.Id == CreatedBy ? EditRole : ReadRole })
                    .ToList();
            }
        }

        public List<AveRoleInfo> RoleInfos
        {
            get
            {
                return new List<AveRoleInfo>
                {
                    new AveRoleInfo { Name = ReadRole, Description = "A member of the Google Chat space the file was shared in." },
                    new AveRoleInfo { Name = EditRole, Description = "The member who shared the file in the Google Chat space." }
                };
            }
        }
    }

    public class GCUser : DataItem
    {
        public GCUser()
        {
            DataType = (int)TCObjectLevel.ChatUser;
        }

        public GCUser(GoogleUser user, GCService service) : this()
        {
            Id = user.Id;
            UniqueId = user.Id;
            Name = user.PrimaryEmail;
            DisplayName = user.DisplayName;
            FullPath = user.PrimaryEmail;
            PrimaryEmail = user.PrimaryEmail;
            GCService = service;
            DataService = service;
        }

        public string PrimaryEmail { get; set; }

        [JsonIgnore]
        public GCService GCService { get; set; }
    }

    public class GCChatUser : User
    {
        public static GCChatUser FromGoogleUser(GoogleUser user)
        {
            string email = user.PrimaryEmail;
            return new GCChatUser
            {
                Id = user.Id,
                DisplayName = user.DisplayName,
                Mail = email,
                UserPrincipalName = email,
                MailNickname = email == null ? null : email.Split('@')[0]
            };
        }
    }

    public class GCMessageHtml : DataItem
    {
        private readonly List<GCMessage> messages;

        public GCMessageHtml(GCSpace space, List<GCMessage> messages)
        {
            Space = space ?? throw new ArgumentNullException(nameof(space));
            this.messages = messages ?? new List<GCMessage>();
            Id = space.Id + "/messages.html";
            UniqueId = Id;
            // A space's page is named after its HTML chat, which names the page in the chat's tab.
            Name = (space.Name ?? GoogleChatStore.LastSegment(space.Id)) + ".html";
            FullPath = space.FullPath + "/" + Name;
            GCService = space.GCService;
            DataService = space.GCService;
            DataType = (int)TCObjectLevel.MessageHtml;
        }

        [JsonIgnore]
        public GCSpace Space { get; }

        [JsonIgnore]
        public GCService GCService { get; set; }

        public List<GCMessage> GetMessages(string lastMessageTime)
        {
            DateTime since = string.IsNullOrEmpty(lastMessageTime) ? DateTime.MinValue : lastMessageTime.ToUniversalTime();
            return messages.Where(message => message.ChatLastPostTime > since || message.ChatLastEditTime > since).OrderBy(message => message.ChatLastPostTime).ToList();
        }

        public DateTime GetLastModifiedTime()
        {
            return messages.Select(message => message.ChatLastEditTime > message.ChatLastPostTime ? message.ChatLastEditTime : message.ChatLastPostTime).DefaultIfEmpty(DateTime.MinValue).Max();
        }
    }

    public class GCHtmlChat : DataItem
    {
        public GCHtmlChat(GCSpace space)
        {
            Space = space ?? throw new ArgumentNullException(nameof(space));
            Id = space.Id;
            UniqueId = space.Id;
            Name = space.Name ?? GoogleChatStore.LastSegment(space.Id);
            FullPath = space.FullPath;
            GCService = space.GCService;
            DataService = space.GCService;
            DataType = (int)TCObjectLevel.HtmlChat;
        }

        [JsonIgnore]
        public GCSpace Space { get; }

        [JsonIgnore]
        public GCService GCService { get; set; }
    }
}
