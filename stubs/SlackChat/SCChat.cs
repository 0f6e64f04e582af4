// Stands in for the Slack wrapper's containers (Data.Wrapper.SlackChat.SCContainer, SCChatUser, SCChat, SCOneOnOneChat, SCConversation, SCHtmlChat): the scope user and the direct and group direct messages of a Slack export.
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Wrapper.SlackChat
{
    public class SCContainer : DataContainer
    {
        [JsonIgnore]
        public SCService SCService { get; set; }
    }

    public class SCChatUser : SCContainer
    {
        public SCChatUser(User user, SCService service)
        {
            User = user;
            SCService = service;
            DataService = service;
            Id = user.Id;
            UniqueId = user.Id;
            Name = string.IsNullOrEmpty(user.Profile?.Email) ? user.Name : user.Profile.Email;
            DisplayName = string.IsNullOrEmpty(user.RealName) ? user.Name : user.RealName;
            FullPath = Name;
            DataType = (int)TCObjectLevel.ChatUser;
        }

        public User User { get; set; }
    }

    // The conversation as the export lists it: its id, name, members and creation time.
    public class SCConversation
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Topic { get; set; }

        public List<string> MemberIds { get; set; }

        public DateTime CreatedTime { get; set; }
    }

    public class SCChat : SCContainer
    {
        public SCChat(Conversation conversation, SCService service)
            : this(new SCConversation { Id = conversation.Id, Name = conversation.Name, Topic = conversation.Topic?.Value, MemberIds = conversation.Members, CreatedTime = Utils.ToDateTime(conversation.Created).GetValueOrDefault() }, service)
        {
        }

        protected SCChat(SCConversation conversation, SCService service)
        {
            Chat = conversation;
            SCService = service;
            DataService = service;
            Id = conversation.Id;
            UniqueId = conversation.Id;
            Members = (conversation.MemberIds ?? new List<string>())
                .Select(memberId => service?.Cache.FindUser(memberId) ?? new User { Id = memberId })
                .ToList();
            Topic = string.IsNullOrEmpty(conversation.Topic) ? string.Join(", ", Members.Select(GetUserName)) : conversation.Topic;
            Name = string.IsNullOrEmpty(conversation.Name) ? Topic : conversation.Name;
            DisplayName = Topic;
            FullPath = (service?.Cache.ChatUser?.FullPath ?? string.Empty) + "\\" + Name;
            DataType = (int)TCObjectLevel.Chat;
        }

        public SCConversation Chat { get; }

        public string Topic { get; set; }

        public List<User> Members { get; set; }

        public MessagesCompleteType MessagesCompleteStatus { get; set; } = MessagesCompleteType.Partial;

        public string ExtendProperty
        {
            get
            {
                return MessagesCompleteStatus.ToString();
            }
        }

        // The newest source post and edit times already migrated into this chat (earlier runs and this one).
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

        public override string ToString()
        {
            return string.Format("{0} ({1})", Topic, Id);
        }

        protected static string GetUserName(User user)
        {
            return user.Profile?.RealName ?? user.RealName ?? user.Name ?? user.Id;
        }

        private DateTime LastMigrated(Func<TCMessageMappingInfo, string> time)
        {
            return TCMessageCache.Instance.LastMigrated(Id, mapping => Utils.ToDateTime(time(mapping)) ?? DateTime.MinValue);
        }
    }

    public class SCOneOnOneChat : SCChat
    {
        public SCOneOnOneChat(IM directMessage, SCService service)
            : base(new SCConversation { Id = directMessage.Id, MemberIds = directMessage.Members, CreatedTime = Utils.ToDateTime(directMessage.Created).GetValueOrDefault() }, service)
        {
        }
    }

    // The HTML chat that holds a Slack conversation's pages in the destination.
    public class SCHtmlChat : SCContainer
    {
        public SCHtmlChat(SCChat chat)
        {
            Chat = chat;
            SCService = chat.SCService;
            DataService = chat.SCService;
            Id = chat.Id;
            UniqueId = chat.Id;
            Name = chat.Name;
            FullPath = chat.FullPath;
            DataType = (int)TCObjectLevel.HtmlChat;
        }

        public SCChat Chat { get; }
    }
}
