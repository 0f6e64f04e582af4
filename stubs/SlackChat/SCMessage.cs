// Stands in for the Slack wrapper's messages (Data.Wrapper.SlackChat.SCMessage, SCMessageHtml, SCMessageCache): the messages of a Slack export conversation.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Wrapper.SlackChat
{
    public class SCMessage : DataItem
    {
        public SCMessage(MessageBase message, SCService service, SCChat chat)
        {
            Message = message;
            SCService = service;
            DataService = service;
            Chat = chat;
            Id = message.Timestamp;
            UniqueId = message.UniqueId;
            Name = message.Timestamp;
            FullPath = (chat?.FullPath ?? string.Empty) + "\\" + Name;
            DataType = (int)TCObjectLevel.SlackMessage;
        }

        public MessageBase Message { get; set; }

        [JsonIgnore]
        public SCService SCService { get; set; }

        [JsonIgnore]
        public SCChat Chat { get; set; }

        public long Size { get; set; }

        public bool IsChangedMessage()
        {
            return string.Equals(Message?.Subtype, "message_changed", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsDeletedMessage()
        {
            return string.Equals(Message?.Subtype, "message_deleted", StringComparison.OrdinalIgnoreCase);
        }
    }

    // One HTML page of a conversation: its messages posted or edited after a given time.
    public class SCMessageHtml : DataItem
    {
        public SCMessageHtml(SCChat chat)
        {
            Chat = chat;
            SCService = chat.SCService;
            DataService = chat.SCService;
            Id = chat.Id;
            UniqueId = chat.Id;
            Name = chat.Name + ".html";
            FullPath = chat.FullPath + "\\" + Name;
            DataType = (int)TCObjectLevel.MessageHtml;
        }

        [JsonIgnore]
        public SCChat Chat { get; }

        [JsonIgnore]
        public SCService SCService { get; }

        public List<MessageBase> GetMessages(string lastMessageTime)
        {
            DateTime after = Utils.ToDateTime(lastMessageTime) ?? DateTime.MinValue;
            return SCMessageCache.Instance.GetMessages(Chat)
                .Where(message => !IsEvent(message) && LastTime(message) > after)
                .ToList();
        }

        public DateTime GetLastModiedTime()
        {
            return SCMessageCache.Instance.GetMessages(Chat)
                .Where(message => !IsEvent(message))
                .Select(LastTime)
                .DefaultIfEmpty(DateTime.MinValue)
                .Max();
        }

        private static bool IsEvent(MessageBase message)
        {
            return message is MessageChangedMessage || message is MessageDeletedMessage;
        }

        private static DateTime LastTime(MessageBase message)
        {
            DateTime edited = message.Editor?.EditedTime ?? DateTime.MinValue;
            return edited > message.Time ? edited : message.Time;
        }
    }

    // The messages of each conversation read once from the export, handed out as copies.
    public class SCMessageCache : TMSingleBase<SCMessageCache>
    {
        private readonly ConcurrentDictionary<string, List<MessageBase>> messagesByChat = new ConcurrentDictionary<string, List<MessageBase>>(StringComparer.OrdinalIgnoreCase);

        public MessageBase GetMessage(SCChat chat, string timestamp)
        {
            if (chat == null || string.IsNullOrEmpty(timestamp))
            {
                return null;
            }
            MessageBase message = Load(chat).FirstOrDefault(item => item.Timestamp == timestamp && !(item is MessageChangedMessage));
            return Copy(message);
        }

        public List<MessageBase> GetMessages(SCChat chat)
        {
            return Load(chat).Select(Copy).ToList();
        }

        private List<MessageBase> Load(SCChat chat)
        {
            return messagesByChat.GetOrAdd(chat.Id, chatId => chat.SCService.SlackChatService.GetMessages(chatId));
        }

        private static MessageBase Copy(MessageBase message)
        {
            return message == null ? null : JsonConvert.DeserializeObject<MessageBase>(JsonConvert.SerializeObject(message));
        }
    }
}
