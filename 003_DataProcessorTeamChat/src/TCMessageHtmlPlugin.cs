/*
 * Handles chat HTML pages in three stages. After reading, it ends the run for pages of external
 * chats and of chats it filters out, and records a skip or failure report for most of them. Before
 * writing, it builds the destination pages from the messages of the parent chat. After a
 * successful write, it stores a mapping row that links the source and destination pages, with the
 * source page's last modified time as its sync token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.Resource;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public partial class TCMessageHtmlPlugin : DataPlugin
    {
        #region After Read
        public override void AfterRead(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext))
            {
                return;
            }

            if (!(pluginContext.OriginalDataObject is TCMessageHtml))
            {
                return;
            }

            // This is a static flag on TCService: once the top-level scope has failed, pages are
            // passed on without being filtered.
            if (TCService.TopLevelFailed)
            {
                return;
            }

            var cPluginContext = pluginContext.ToObject<TCPluginContext>();
            var chatHtml = cPluginContext.OriginalDataObject as TCMessageHtml;
            var chat = chatHtml.Chat;
            logger.Debug($"Start to process AfterRead for message html:{chatHtml}");

            #region check is external chat or not.

            // External chats are skipped with a report and terminated before any of the filters
            // below run.
            if (chat.IsExternalChat)
            {
                logger.Warn($"{cPluginContext.OriginalDataObject} is skip.");
                ReportCenter.Instance.RecordSkipReport(chatHtml, null,  Resources.TC_ExternalUserChat, nameof(Resources.TC_ExternalUserChat));
                pluginContext.IsTerminate = true;
                return;
            }
            #endregion

            if (IsFilteredOut(cPluginContext))
            {
                logger.Warn($"{cPluginContext.OriginalDataObject} is filtered out.");
                pluginContext.IsTerminate = true;
            }
        }

        private bool IsFilteredOut(TCPluginContext context)
        {
            var chatHtml = context.OriginalDataObject.ToObject<TCMessageHtml>();
            var chat = chatHtml.Chat;

            // The checks run in order, and the first match filters the page: unknown chat type, a
            // chat the source user has left, an app chat, then a page unchanged in the same wave.
            if (chat.Chat.ChatType == null || chat.Chat.ChatType == ChatType.UnknownFutureValue)
            {
                logger.Info($"{chat.Name} is UnknownFutureValue chat, filtered it out.");
                ReportCenter.Instance.RecordSkipReport(chatHtml, null, Resources.TC_UnknownFutureValueChatFilteredOut, nameof(Resources.TC_UnknownFutureValueChatFilteredOut));
                return true;
            }

            if (chat.IsLeaved)
            {
                logger.Info("Source user have already leave chat, filtered it out.");
                ReportCenter.Instance.RecordSkipReport(chatHtml, null, Resources.TC_LeaveChatFilteredOut, nameof(Resources.TC_LeaveChatFilteredOut));
                return true;
            }

            // Only a true result filters the chat. A fail result alongside it means the app could
            // not be determined, which is reported as failed rather than skipped.
            var (result, failResult) = chat.IsChatWithApp();
            if (result == true)
            {
                if (failResult != null)
                {
                    logger.Info("Can not get app with chat html.");
                    ReportCenter.Instance.RecordFailedReport(chatHtml, null, failResult.Comment, failResult.CommentKey, null, failResult.Code);
                }
                else
                {
                    logger.Info($"{chat} is a app chat, filtered it out.");
                    ReportCenter.Instance.RecordSkipReport(chatHtml, null, Resources.TC_AppChatFilteredOut, nameof(Resources.TC_AppChatFilteredOut));
                }

                return true;
            }

            // This needs a migration wave on the descriptor and a history entry for the chat. The
            // page is filtered, with no report, when the waves match ignoring case ("W1" and "w1")
            // and the last message edit time equals the last HTML migration time.
            if (context.TCService.TCServiceDescriptor.MigrationWave.IsNotNullOrEmpty() &&
                CommonCache.ChatMigrationHistories.ContainsKey(chat.Id))
            {
                ChatMigrationHistory history = CommonCache.ChatMigrationHistories[chat.Id];
                if (context.TCService.TCServiceDescriptor.MigrationWave.EqualsIgnoreCase(
                        history.MigrationWave) &&
                    history.MessageLastEditDateTime == history.LastHtmlMigrateDateTime)
                {
                    logger.Info($"{chat} html is not change in this wave.");
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Before write
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext))
            {
                return;
            }

            var context = pluginContext.ToObject<TCPluginContext>();

            if (context.TCDataType != TCDataType.ConversationHtml)
            {
                return;
            }

            if (!(context.OriginalDataObject is IEnumerable<DataItem>))
            {
                return;
            }

            if (!(context.DataService is TCService))
            {
                return;
            }

            // This is reached only when the run is not terminated, the context is a
            // TCPluginContext of ConversationHtml type, its original data is a list of items and
            // its service is a TCService.
            context.AfterDataObject = GetMappingMessageHtml(context);
        }

        /// <summary>
        /// Builds the destination page of each source page of the chat (context.Parent). The messages posted or edited
        /// since the page's last sync token are converted and added in post-time order: to the page written before
        /// (Update), or to a new page (Add). A page with nothing new is left out.
        /// </summary>
        private List<DataItem> GetMappingMessageHtml(TCPluginContext context)
        {
            // The header template has two format slots, bold text followed by spaced text, and is
            // used for each quoted reply.
            const string quoteHeader = "<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>";
            var srcChat = context.Parent as TCChat;
            return MessageHtmlPage.Build<TCMessageHtml>(context, srcChat, (messageHtml, dstChat, lastMessageTime, since, body) =>
            {
                // Deleted messages are dropped; returning false for an empty list is how a page
                // with nothing new is left out.
                var messages = messageHtml.GetMessages(since).Where(message => !message.IsDeleted).ToList();
                if (messages.Count == 0)
                {
                    return false;
                }

                var converter = new GraphMessageToHtmlItem(srcChat, context.TCService, dstChat.Id);
                // One converter and one replace mapping serve every message of the page, so
                // entries filled while converting one message are passed into the later
                // conversions.
                var replaceMapping = new Dictionary<string, string>();
                foreach (var message in messages.OrderBy(message => GetPostTime(message, lastMessageTime)))
                {
                    var replyTo = GetMessageReplyTo(srcChat, message);
                    using (var item = converter.Convert(message, replaceMapping, false, true))
                    {
                        var content = item.Body;
                        foreach (var reply in replyTo)
                        {
                            using (var quoted = converter.Convert(reply, replaceMapping, true, true))
                            {
                                var quote = MessageHtmlPage.Quote(quoted.ToChatString(quoteHeader, true, true));
                                var placeholder = $"<attachment id=\"{reply.Id}\"></attachment>";
                                // A reply whose placeholder appears in the body replaces it in
                                // place; otherwise its quote is put in front. With replies A then
                                // B and no placeholders, the content reads quote B, quote A, then
                                // the body.
                                content = content.Contains(placeholder) ? content.Replace(placeholder, quote) : quote + content;
                            }
                        }
                        // Normal importance adds no banner; Urgent gives URGENT! and any other
                        // level gives IMPORTANT!.
                        var importance = message.Importance == MessageImportance.Normal ? null : "<div class=\"important\"><b>" + (message.Importance == MessageImportance.Urgent ? "URGENT!" : "IMPORTANT!") + "</b></div>";
                        MessageHtmlPage.AppendMessage(body, item, content, (item as ConversationTopic)?.Subject, importance);
                    }
                }
                return true;
            });
        }

        private List<GraphMessage> GetMessageReplyTo(TCChat chat, GraphMessage item)
        {
            List<GraphMessage> result = new List<GraphMessage>();
            // Each messageReference attachment, matched ignoring case, names the replied-to
            // message by its Id. That message is fetched from the chat, blocking on each call;
            // empty ids and missing messages are dropped, and attachment order is kept.
            result.AddRange(item.Attachments.Where(attachment => attachment.ContentType.EqualsIgnoreCase("messageReference")).Select(attachment => new
            {
                attachment,
                replyToId = attachment.Id
            }).Select(
                    a => new { a, replyToMessage = !string.IsNullOrEmpty(a.replyToId) ? chat.GetMessage(a.replyToId).Result : null }).Where(a => a.replyToMessage != null)
                .Select(a => a.replyToMessage));

            return result;
        }

        private DateTime GetPostTime(GraphMessage message, DateTime lastMessageTime)
        {
            // Unedited messages sort by creation time. An edited message created before
            // lastMessageTime sorts by its edit time in UTC. With lastMessageTime 10:00, a message
            // created at 09:00 and edited at 11:00 sorts at 11:00, while one created at 10:30 and
            // edited at 11:00 stays at 10:30.
            if (message.LastEditedDateTime == null)
            {
                return message.CreateTime;
            }
            else
            {
                if (message.CreateTime < lastMessageTime)
                {
                    return message.LastEditedDateTime.ToUniversalTime();
                }
                else
                {
                    return message.CreateTime;
                }
            }
        }
        #endregion
        #region After Write
        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            OperationResponse response = pluginContext.OriginalDataObject as OperationResponse;
            if (response == null || response.Result != OperationResult.Success)
            {
                return;
            }

            // The written item must be a TCMessageHtml whose OriginalObject is the source
            // TCMessageHtml; anything else writes no mapping.
            var chatHtml = response.GetData() as TCMessageHtml;
            if (chatHtml == null)
            {
                return;
            }

            TCMessageHtml chat = chatHtml.OriginalObject as TCMessageHtml;
            if (chat == null)
            {
                return;
            }

            ChatMessageHtmlMappingEntity chatMappingEntity = new ChatMessageHtmlMappingEntity
            {
                SrcId = chat.UniqueId,
                MessageHtmlName = chat.Name,
                DestId = chatHtml.UniqueId,
                ChatHtmlSyncToken = chat.GetLastModiedTime(),
            };

            // Wait blocks until the row is stored, so a failing write surfaces here as an
            // AggregateException.
            ReportCenter.Instance.Database.ReplaceInto(new[] {chatMappingEntity })
                .Wait();
        }

        #endregion
    }
}
