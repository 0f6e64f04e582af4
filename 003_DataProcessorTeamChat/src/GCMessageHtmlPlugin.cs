/*
 * Turns Google Chat message history pages into Teams chat HTML pages and records what was synced.
 * For a message-HTML batch on a TC service, BeforeWrite hands the context to
 * MessageHtmlPage.Build. Build's callback fetches the messages newer than a page's token, converts
 * them, and appends them sorted by effective post time, passing both Graph message builders.
 * AfterWrite stores a row mapping the source page to the destination page, with the source's last
 * modified time as its sync token. TCCachePlugin loads these rows back into the chat migration
 * histories on a later pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Processor.TeamChat.GoogleChat;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public partial class GCMessageHtmlPlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext tcPluginContext))
            {
                return;
            }

            var newPluginContext = tcPluginContext.ParseObject<TCPluginContext>();
            // Only message-HTML batches are handled, and only when the original object is a
            // DataItem collection and the service is a TC service.
            if (newPluginContext.TCDataType != TCDataType.MESSAGE_HTML)
            {
                return;
            }

            if (!(newPluginContext.OriginalDataObject is IEnumerable<DataItem>))
            {
                return;
            }

            if (!(newPluginContext.DataService is TCService tcService))
            {
                return;
            }

            newPluginContext.AfterDataObject = GetMappingMessageHtml(newPluginContext);
        }

        /// <summary>
        /// Builds the destination page of each source page of the space (context.Parent). The messages posted or
        /// edited since the page's last sync token are converted, a quoting message with its quote, and added in
        /// post-time order: to the page written before (Update), or to a new page (Add). A page with nothing new is
        /// left out.
        /// </summary>
        private List<DataItem> GetMappingMessageHtml(TCPluginContext context)
        {
            var srcSpace = context.Parent as GCSpace;
            return MessageHtmlPage.Build<GCMessageHtml>(context, srcSpace, (messageHtml, dstChat, lastMessageTime, since, body) =>
            {
                var messages = GetNeedPostMessages(messageHtml, since);
                if (messages.Count == 0)
                {
                    return false;
                }

                var converter = new GoogleMessageToHTMLItem(srcSpace, context.TCService);
                var items = messages.Select(message => converter.Convert(message, !string.IsNullOrEmpty(message.QuotedMessageId))).ToList();
                // Items are sorted by GetPostTime against the page's last message time, so an old
                // message edited after that time is placed at its edit time.
                MessageHtmlPage.AppendConversations(body, items.OrderBy(item => GetPostTime(item, lastMessageTime)), GenerateGraphMessage, GenerateReplyGraphMessage);
                return true;
            });
        }

        private readonly object obj = new object();

        private List<GCMessage> GetNeedPostMessages(GCMessageHtml messageHtml, string lastMessageTime)
        {
            // The since token is passed through unchanged as a string, and the page filters its
            // own messages by it.
            return messageHtml.GetMessages(lastMessageTime);
        }

        public GraphMessage GenerateGraphMessage(ConversationItem conversation)
        {
            // Only a topic carries a subject; any other item gets an empty one.
            string subject = (conversation as ConversationTopic)?.Subject ?? string.Empty;
            // Mentions and attachments are copied into new lists. Importance is Important whenever
            // the Important field is non-empty, whatever its text.
            return new GraphMessage
            {
                Body = new GraphMessageBody()
                {
                    ContentType = "html",
                    Content     = conversation.Body
                },
                Subject          = subject,
                Mentions         = new List<GraphMention>(conversation.Mentions),
                Attachments      = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                Importance       = !string.IsNullOrEmpty(conversation.Important) ? MessageImportance.Important : MessageImportance.Normal,
                CreatedDateTime  = conversation.PostedTime,
                LastEditedDateTime = conversation.ModifiedTime,
                From = new GraphIdentitySet()
                {
                    User = new GraphMessageIdentityForUser()
                    {
                        Id = conversation.PostedById,
                        DisplayName= conversation.PostedBy,
                    }
                }
            };
        }
        /// <summary>
        /// Unlike a top-level message, a reply sets no subject and no sender identity. A deleted
        /// reply shows the deleted-message format. Otherwise the body is ToChatString with a span
        /// template whose first field is bold and whose second is offset.
        /// </summary>
        public GraphMessage GenerateReplyGraphMessage(ConversationItem replyMessage)
        {
            return new GraphMessage
            {
                Body             = new GraphMessageBody()
                {
                    ContentType = "html",
                    Content     = replyMessage.IsDeleted ? SCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>", true, true)
                },
                Mentions         = new List<GraphMention>(replyMessage.Mentions),
                Attachments      = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                Importance       = !string.IsNullOrEmpty(replyMessage.Important) ? MessageImportance.Important : MessageImportance.Normal,
                CreatedDateTime  = replyMessage.PostedTime,
                LastEditedDateTime = replyMessage.ModifiedTime,
            };
        }
        /// <summary>
        /// An unedited message sorts by its posted time. An edited one sorts by its edit time only
        /// when it was posted before lastMessageTime. For example, with lastMessageTime at 10:00, a
        /// message posted at 09:00 and edited at 11:00 sorts at 11:00, while one posted at 10:30
        /// and edited at 11:00 sorts at 10:30. Posted times are parsed and converted to UTC before
        /// comparing.
        /// </summary>
        private DateTime GetPostTime(ConversationItem message, DateTime lastMessageTime) =>
            message.ModifiedTime == null
                ? DateTime.Parse(message.PostedTime).ToUniversalTime()
                : DateTime.Parse(message.PostedTime).ToUniversalTime() < lastMessageTime
                    ? message.ModifiedTime.ToUniversalTime()
                    : DateTime.Parse(message.PostedTime).ToUniversalTime();

        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            // Only a successful write is recorded, and only when its data is a TC page whose
            // original object is a Google Chat page.
            if (!(pluginContext.OriginalDataObject is OperationResponse responseDataObject) ||
                responseDataObject.Result      != OperationResult.Success                    ||
                !(responseDataObject.GetData() is TCMessageHtml tcMessageHtml))
            {
                return;
            }

            if (!(tcMessageHtml.OriginalObject is GCMessageHtml originalMessageHtml))
            {
                return;
            }

            DataPlugin.logger.Debug("Start to insert database for chat message html.");
            // ChatHtmlSyncToken holds the source page's last modified time, which TCCachePlugin
            // loads into the chat's migration history.
            var needCacheData = new ChatMessageHtmlMappingEntity
            {
                SrcId            = originalMessageHtml.UniqueId,
                MessageHtmlName  = originalMessageHtml.Name,
                DestId           = tcMessageHtml.UniqueId,
                ChatHtmlSyncToken = originalMessageHtml.GetLastModifiedTime()
            };
            // Wait blocks until the database write completes, so AfterWrite returns only after the
            // mapping row is stored.
            ReportCenter.Instance.Database.ReplaceInto(new[]
            {
                needCacheData
            }).Wait();
        }

    }
}
