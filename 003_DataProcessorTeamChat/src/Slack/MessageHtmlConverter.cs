/*
 * Routes each Slack message to an HTML converter chosen by its subtype. Instance stores the
 * service in a static field before it calls the private constructor, and the constructor reads
 * that field, so each sub-converter gets the service of the Instance call that built the table.
 * Convert looks up the subtype in a case-insensitive table, uses the general converter when there
 * is no subtype and the unknown converter when the subtype is not listed, and on failure logs the
 * error and the message before rethrowing.
 */
namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Collections.Generic;
    using RalmeNo.GCommon;
    using Data.Wrapper.SlackChat;
    using Util.SlackOfflineAPI;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MessageHtmlConverter" />.
    /// </summary>
    public class MessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>
    {
        private static AveLogger _logger = AveLogger.GetInstance(typeof(MessageHtmlConverter));

        /// <summary>
        /// The service the current instance was built with. The constructor hands it to every
        /// sub-converter, so it has to be assigned before the instance is created.
        /// </summary>
        private static SCService _scService;

        /// <summary>
        /// Guards reading and replacing the _current and _scService pair as one step inside
        /// Instance.
        /// </summary>
        private static readonly object _instanceLock = new object();

        private static MessageHtmlConverter _current;

        /// <summary>
        /// Keys for the two fallback converters, kept in the same table as the subtype names.
        /// </summary>
        private const string GeneralMessageKey = "||General||";

        private const string UnknownMessageKey = "||Unknown||";

        /// <summary>
        /// The Instance.
        /// </summary>
        /// <param name="slackService">The slackService<see cref="SCService"/>.</param>
        /// <returns>The <see cref="MessageHtmlConverter"/>.</returns>
        public static MessageHtmlConverter Instance(SCService slackService)
        {
            lock (_instanceLock)
            {
                // A new instance, and with it a whole new converter table, is built when none
                // exists or the service differs from the stored one. Callers that switch between
                // two services rebuild the table on each switch, and an instance already returned
                // keeps the service it was built with.
                if (_current == null || _scService != slackService)
                {
                    // This must come before the constructor call, because the constructor reads
                    // _scService.
                    _scService = slackService;
                    _current = new MessageHtmlConverter();
                }
                return _current;
            }
        }

        /// <summary>
        /// Case-insensitive, so "Channel_Join" and "channel_join" find the same converter.
        /// </summary>
        private Dictionary<string, IHtmlConverter<MessageBase>> _converters = new Dictionary<string, IHtmlConverter<MessageBase>>(StringComparer.OrdinalIgnoreCase);

        private MessageHtmlConverter()
        {
            // This instance gets its own resolver, and each sub-converter that takes one makes a
            // separate SelectUserResolver call.
            this.UserResolver = ResolverSelector.SelectUserResolver();
            this._converters[GeneralMessageKey] = new GeneralMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            this._converters[UnknownMessageKey] = new UnknownMessageHtmlConverter() { SlackService = _scService };
            // Several subtypes reuse the general converter, each as its own instance, and
            // "message_deleted" below is routed the same way.
            this._converters["huddle_thread"] = new GeneralMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            this._converters["mpdm_move"] = new GeneralMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            this._converters["canvas_sharing_message"] = new GeneralMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            this._converters["document_comment_root"] = new GeneralMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            // Most entries set only SlackService, while channel_archive and the general-converter
            // entries also set a UserResolver.
            this._converters["app_conversation_join"] = new AppConversationJoinMessageHtmlConverter() { SlackService = _scService };
            this._converters["bot_add"] = new BotAddMessageHtmlConverter() { SlackService = _scService };
            this._converters["bot_message"] = new BotMessageHtmlConverter() { SlackService = _scService };
            this._converters["bot_remove"] = new BotRemoveMessageHtmlConverter() { SlackService = _scService };
            this._converters["bot_disable"] = new BotDisableMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_archive"] = new ChannelArchiveMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            this._converters["channel_join"] = new ChannelJoinMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_leave"] = new ChannelLeaveMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_name"] = new ChannelNameMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_posting_permissions"] = new ChannelPostingPermissionsMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_purpose"] = new ChannelPurposeMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_topic"] = new ChannelTopicMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_unarchive"] = new ChannelUnarchiveMessageHtmlConverter() { SlackService = _scService };
            this._converters["ekm_access_denied"] = new EKMAccessDeniedMessageHtmlConverter() { SlackService = _scService };
            this._converters["file_comment"] = new FileCommentMessageHtmlConverter() { SlackService = _scService };
            this._converters["file_mention"] = new FileMentionMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_archive"] = new GroupArchiveMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_join"] = new GroupJoinMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_leave"] = new GroupLeaveMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_name"] = new GroupNameMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_purpose"] = new GroupPurposeMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_topic"] = new GroupTopicMessageHtmlConverter() { SlackService = _scService };
            this._converters["group_unarchive"] = new GroupUnarchiveMessageHtmlConverter() { SlackService = _scService };
            this._converters["me_message"] = new MeMessageHtmlConverter() { SlackService = _scService };
            this._converters["message_changed"] = new MessageChangedMessageHtmlConverter() { SlackService = _scService };
            this._converters["message_deleted"] = new GeneralMessageHtmlConverter() { UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService };
            this._converters["message_replied"] = new MessageRepliedMessageHtmlConverter() { SlackService = _scService };
            this._converters["pinned_item"] = new PinnedItemMessageHtmlConverter() { SlackService = _scService };
            this._converters["reminder_add"] = new ReminderAddMessageHtmlConverter() { SlackService = _scService };
            this._converters["sh_room_created"] = new SHRoomCreatedMessageHtmlConverter() { SlackService = _scService };
            this._converters["slackbot_response"] = new SlackBotResponseMessageHtmlConverter() { SlackService = _scService };
            this._converters["thread_broadcast"] = new ThreadBroadcastMessageHtmlConverter() { SlackService = _scService };
            this._converters["unpinned_item"] = new UnppinnedItemMessageHtmlConverter() { SlackService = _scService };
            this._converters["tombstone"] = new TombStoneMessageHtmlConverter() { SlackService = _scService };
            this._converters["joiner_notification_for_inviter"] = new JoinerNotificationMessageHtmlConverter() { SlackService = _scService };
            this._converters["channel_convert_to_private"] = new ChannelConvertToPrivateMessageHtmlConverter() { SlackService = _scService };
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="msg">The msg<see cref="MessageBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageBase msg)
        {
            try
            {
                IHtmlConverter<MessageBase> converter = null;
                var key = UnknownMessageKey;
                // A null or empty subtype selects the general converter.
                if (string.IsNullOrEmpty(msg.Subtype))
                {
                    key = GeneralMessageKey;
                }
                else
                {
                    key = msg.Subtype;
                }

                // A subtype that is not in the table, such as "foo", falls back to the unknown
                // converter.
                if (!this._converters.TryGetValue(key, out converter))
                {
                    converter = this._converters[UnknownMessageKey];
                }

                // Each sub-converter's MessageBase overload checks the runtime type, so the
                // subtype key must match the class the message was deserialized into.
                return converter.Convert(msg);
            }
            catch (Exception ex)
            {
                // The exception is logged first and the message JSON second. The bare throw keeps
                // the original stack trace for the caller.
                _logger.Error($"Failed to convert the message to Html. Exception:{ex}");
                _logger.Error($"Message:{msg.ToJson()}");
                throw;
            }
        }

        /// <summary>
        /// Set once, in the constructor.
        /// </summary>
        public IResolver<User> UserResolver { get; private set; }
    }
}
