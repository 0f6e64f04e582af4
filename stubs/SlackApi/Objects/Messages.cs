// Stands in for the Slack export message model of Util.SlackOfflineAPI.Objects (messages, reactions, replies), read with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Util.SlackOfflineAPI.Objects
{
    [JsonConverter(typeof(MessageJsonConverter))]
    public class MessageBase
    {
        private string uniqueId;

        [JsonProperty("subtype")]
        public string Subtype { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("ts")]
        public string Timestamp { get; set; }

        [JsonProperty("thread_ts")]
        public string ThreadTimestamp { get; set; }

        [JsonProperty("client_msg_id")]
        public string ClientMsgId { get; set; }

        [JsonProperty("user")]
        public string UserId { get; set; }

        [JsonProperty("username")]
        public string UserName { get; set; }

        [JsonProperty("bot_id")]
        public string BotId { get; set; }

        [JsonProperty("edited")]
        public Editor Editor { get; set; }

        [JsonProperty("blocks")]
        public List<Block> Blocks { get; set; }

        [JsonProperty("reactions")]
        public List<Reaction> Reactions { get; set; }

        [JsonProperty("replies")]
        public List<Reply> Replies { get; set; }

        [JsonProperty("files")]
        public List<File> Files { get; set; }

        [JsonProperty("attachments")]
        public List<Attachment> Attachments { get; set; }

        [JsonIgnore]
        public DateTime Time
        {
            get { return Utils.ToDateTime(this.Timestamp).GetValueOrDefault(); }
        }

        [JsonIgnore]
        public virtual bool IsReply
        {
            get { return !string.IsNullOrEmpty(this.ThreadTimestamp) && this.ThreadTimestamp != this.Timestamp; }
        }

        [JsonIgnore]
        public string UniqueId
        {
            get { return this.uniqueId ?? this.Timestamp ?? string.Empty; }
            set { this.uniqueId = value; }
        }

        [JsonIgnore]
        public bool HaveParentThread { get; set; }

        [JsonIgnore]
        public ReplyDto ReplyToId { get; set; }

        [JsonIgnore]
        public List<MessageBase> MessageReplies { get; } = new List<MessageBase>();

        public IEnumerable<Reply> GetReplies()
        {
            return this.Replies ?? new List<Reply>();
        }

        public List<File> GetFiles()
        {
            return this.Files;
        }

        public List<Attachment> GetAttachments()
        {
            return this.Attachments;
        }
    }

    public class Editor
    {
        [JsonProperty("user")]
        public string UserId { get; set; }

        [JsonProperty("ts")]
        public string Timestamp { get; set; }

        [JsonIgnore]
        public DateTime EditedTime
        {
            get { return Utils.ToDateTime(this.Timestamp).GetValueOrDefault(); }
        }
    }

    public class BotProfile
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class Reaction
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("users")]
        public List<string> Users { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }
    }

    public class Reply
    {
        [JsonProperty("user")]
        public string UserId { get; set; }

        [JsonProperty("ts")]
        public string Timestamp { get; set; }
    }

    public class ReplyDto
    {
        public string DestMessageId { get; set; }

        public string SlackMessageId { get; set; }
    }

    public class NormalMessage : MessageBase
    {
        [JsonProperty("display_as_bot")]
        public bool DisplayAsBot { get; set; }

        [JsonProperty("bot_profile")]
        public BotProfile BotProfile { get; set; }

        [JsonIgnore]
        public MessageBase ThreadBroadcastMessage { get; set; }
    }

    public class HuddleThreadMessage : NormalMessage
    {
    }

    public class MessageDeletedMessage : NormalMessage
    {
    }

    public class ThreadBroadcastMessage : MessageBase
    {
        [JsonProperty("root")]
        public MessageBase Root { get; set; }
    }

    public class SlackBotResponseMessage : MessageBase
    {
    }

    public class BotMessage : MessageBase
    {
        [JsonProperty("bot_profile")]
        public BotProfile BotProfile { get; set; }
    }

    public class MessageChangedMessage : MessageBase
    {
        [JsonProperty("message")]
        public MessageBase OriginalMessage { get; set; }

        [JsonIgnore]
        public override bool IsReply
        {
            get { return this.OriginalMessage?.IsReply ?? false; }
        }

        [JsonIgnore]
        public string EditorId
        {
            get { return this.OriginalMessage?.Editor?.UserId; }
        }

        [JsonIgnore]
        public MessageBase ThreadBroadcastMessage
        {
            get { return this.OriginalMessage as ThreadBroadcastMessage; }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // The event carries the edited message under "message"; its content is the edit's content.
            if (this.OriginalMessage != null)
            {
                this.Text = this.Text ?? this.OriginalMessage.Text;
                this.Blocks = this.Blocks ?? this.OriginalMessage.Blocks;
                this.Files = this.Files ?? this.OriginalMessage.Files;
                this.Attachments = this.Attachments ?? this.OriginalMessage.Attachments;
            }
        }
    }

    public class MessageRepliedMessage : MessageBase
    {
        [JsonProperty("message")]
        public MessageBase Message { get; set; }
    }

    public class AppConversationJoinMessage : MessageBase
    {
        [JsonProperty("inviter")]
        public string InviterId { get; set; }
    }

    public class GroupArchiveMessage : MessageBase
    {
        [JsonProperty("members")]
        public List<string> MemberIds { get; set; }
    }

    public class TombStoneMessage : MessageBase
    {
        [JsonIgnore]
        public File[] files
        {
            get { return this.Files?.ToArray(); }
            set { this.Files = value == null ? null : new List<File>(value); }
        }
    }

    public class BotAddMessage : MessageBase { }
    public class BotRemoveMessage : MessageBase { }
    public class BotDisableMessage : MessageBase { }
    public class ChannelArchiveMessage : MessageBase { }
    public class ChannelJoinMessage : MessageBase { }
    public class ChannelLeaveMessage : MessageBase { }
    public class ChannelNameMessage : MessageBase { }
    public class ChannelPurposeMessage : MessageBase { }
    public class ChannelTopicMessage : MessageBase { }
    public class ChannelUnarchiveMessage : MessageBase { }
    public class ChannelPostingPermissionsMessage : MessageBase { }
    public class ChannelConvertToPrivateMessage : MessageBase { }
    public class EkmAccessDeniedMessage : MessageBase { }
    public class GroupLeaveMessage : MessageBase { }
    public class GroupJoinMessage : MessageBase { }
    public class GroupPurposeMessage : MessageBase { }
    public class GroupNameMessage : MessageBase { }
    public class GroupTopicMessage : MessageBase { }
    public class GroupUnarchiveMessage : MessageBase { }
    public class MeMessage : MessageBase { }
    public class FileCommentMessage : MessageBase { }
    public class FileMentionMessage : MessageBase { }
    public class PinnedItemMessage : MessageBase { }
    public class UnppinedItemMessage : MessageBase { }
    public class ReminderAddMessage : MessageBase { }
    public class SHRoomCreatedMessage : MessageBase { }
    public class JoinerNotificationMessage : MessageBase { }

    public class UnknownTypeMessage : MessageBase
    {
        [JsonExtensionData]
        private IDictionary<string, JToken> additionalData;
    }

    public class MessageJsonConverter : ModelJsonConverter<MessageBase>
    {
        private static readonly Dictionary<string, Type> messageTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["huddle_thread"] = typeof(HuddleThreadMessage),
            ["mpdm_move"] = typeof(NormalMessage),
            ["canvas_sharing_message"] = typeof(NormalMessage),
            ["document_comment_root"] = typeof(NormalMessage),
            ["message_deleted"] = typeof(MessageDeletedMessage),
            ["thread_broadcast"] = typeof(ThreadBroadcastMessage),
            ["slackbot_response"] = typeof(SlackBotResponseMessage),
            ["bot_message"] = typeof(BotMessage),
            ["message_changed"] = typeof(MessageChangedMessage),
            ["message_replied"] = typeof(MessageRepliedMessage),
            ["app_conversation_join"] = typeof(AppConversationJoinMessage),
            ["bot_add"] = typeof(BotAddMessage),
            ["bot_remove"] = typeof(BotRemoveMessage),
            ["bot_disable"] = typeof(BotDisableMessage),
            ["channel_archive"] = typeof(ChannelArchiveMessage),
            ["channel_join"] = typeof(ChannelJoinMessage),
            ["channel_leave"] = typeof(ChannelLeaveMessage),
            ["channel_name"] = typeof(ChannelNameMessage),
            ["channel_purpose"] = typeof(ChannelPurposeMessage),
            ["channel_topic"] = typeof(ChannelTopicMessage),
            ["channel_unarchive"] = typeof(ChannelUnarchiveMessage),
            ["channel_posting_permissions"] = typeof(ChannelPostingPermissionsMessage),
            ["channel_convert_to_private"] = typeof(ChannelConvertToPrivateMessage),
            ["ekm_access_denied"] = typeof(EkmAccessDeniedMessage),
            ["group_archive"] = typeof(GroupArchiveMessage),
            ["group_join"] = typeof(GroupJoinMessage),
            ["group_leave"] = typeof(GroupLeaveMessage),
            ["group_name"] = typeof(GroupNameMessage),
            ["group_purpose"] = typeof(GroupPurposeMessage),
            ["group_topic"] = typeof(GroupTopicMessage),
            ["group_unarchive"] = typeof(GroupUnarchiveMessage),
            ["me_message"] = typeof(MeMessage),
            ["file_comment"] = typeof(FileCommentMessage),
            ["file_mention"] = typeof(FileMentionMessage),
            ["pinned_item"] = typeof(PinnedItemMessage),
            ["unpinned_item"] = typeof(UnppinedItemMessage),
            ["reminder_add"] = typeof(ReminderAddMessage),
            ["sh_room_created"] = typeof(SHRoomCreatedMessage),
            ["tombstone"] = typeof(TombStoneMessage),
            ["joiner_notification_for_inviter"] = typeof(JoinerNotificationMessage),
        };

        protected override Type SelectType(JObject json)
        {
            var subtype = (string)json["subtype"];
            if (string.IsNullOrEmpty(subtype))
            {
                return typeof(NormalMessage);
            }

            return messageTypes.TryGetValue(subtype, out var type) ? type : typeof(UnknownTypeMessage);
        }
    }

    // Reads the JSON object, creates the class its "type" or "subtype" names (or the class asked for when that is
    // more specific than the base) and fills it; writing stays Newtonsoft's default.
    public abstract class ModelJsonConverter<TBase> : JsonConverter
        where TBase : class
    {
        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(TBase).IsAssignableFrom(objectType);
        }

        protected abstract Type SelectType(JObject json);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var json = JObject.Load(reader);
            var type = SelectType(json);
            if (!objectType.IsAssignableFrom(type))
            {
                type = objectType;
            }

            var value = Activator.CreateInstance(type);
            using (var jsonReader = json.CreateReader())
            {
                serializer.Populate(jsonReader, value);
            }

            return value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
