/*
 * Turns a batch of Slack chat HTML pages into destination pages before writing, and after a
 * successful write stores which destination page each source page became, together with a sync
 * token. BeforeWrite hands the page building to MessageHtmlPage.Build with a callback. For each
 * page, the callback collects the changed messages, nests thread replies under their roots, and
 * links each remaining reply to an already-posted root or to a virtual root. It then converts the
 * messages and appends them to the page body in posted-time order. AfterWrite writes the mapping
 * row that later runs read back.
 */
using Data.Processor.Plugin;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Util.ChatUtil;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;
using RalmeNo.GCommon.Utility;
using Data.Wrapper.Teams;

namespace Data.Processor.TeamChat.Slack
{
    public partial class SCMessageHTMLPlugin : DataPlugin
    {
        private object obj = new object(); 
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext context))
            {
                return;
            }

            TCPluginContext tCPluginContext = context.ParseObject<TCPluginContext>();

            if (tCPluginContext.TCDataType != TCDataType.ChatMessageHTML)
            {
                return;
            }

            // The original data must be a sequence of DataItem. Otherwise the context is left
            // unchanged.
            if (!(tCPluginContext.OriginalDataObject is IEnumerable<DataItem>))
            {
                return;
            }

            // Processing goes on only when the data service is a TCService. The pattern variable
            // itself is not used again; later steps read context.TCService.
            if (!(tCPluginContext.DataService is TCService tCService))
            {
                return;
            }

            tCPluginContext.AfterDataObject = GetMappingMessageHtml(tCPluginContext);


        }

        /// <summary>
        /// Builds the destination page of each source page of the conversation (context.Parent). The messages posted
        /// or edited since the page's last sync token, roots with their thread replies and replies whose root is not
        /// among them, are converted and added in post-time order: to the page written before (Update), or to a new
        /// page (Add). A page with nothing new is left out.
        /// </summary>
        private List<DataItem> GetMappingMessageHtml(TCPluginContext context)
        {
            var srcChat = context.Parent as SCChat;
            return MessageHtmlPage.Build<SCMessageHtml>(context, srcChat, (messageHtml, dstChat, lastMessageTime, since, body) =>
            {
                // Returning false tells Build that this page has nothing new to write.
                var messages = GetNeedPostMessages(messageHtml, since);
                if (messages.Count == 0)
                {
                    return false;
                }

                // Both converters are built once per page. The HTML converter is bound to the
                // destination chat id.
                var converter = new MessageBaseToConversation(srcChat, context.TCService, true);
                var htmlConverter = new GraphMessageToHtmlItem(srcChat, context.TCService, dstChat.Id);
                // Each message is converted twice, first to a conversation item and then to an
                // HTML item. IsReply is passed to both steps so that replies are shaped as
                // replies.
                var items = messages.Select(message => htmlConverter.ConvertForSlack(converter.Convert(message, message.IsReply), message.IsReply, true)).ToList();
                // Items are sorted by posted time converted to UTC, so mixed offsets compare
                // correctly. For example, 10:00+02:00 becomes 08:00 UTC and sorts before
                // 09:00+00:00.
                MessageHtmlPage.AppendConversations(body, items.OrderBy(item => GetPostTime(item, lastMessageTime)), GenerateGraphMessage, GenerateReplyGraphMessage);
                return true;
            });
        }




        private List<MessageBase> GetNeedPostMessages(SCMessageHtml messageHtml, string lastMessageTime)
        {
            var messages = messageHtml.GetMessages(lastMessageTime);  
            // Replies must be nested under their roots before the filter runs. The filter relies
            // on the HaveParentThread flag that the nesting step sets.
            return ConvertMessageReplies(messages).Where(m=>CheckNeedPostForReply(m,messageHtml.Chat)).ToList();
        }


        /// <summary>
        /// Root messages always pass. A reply already nested under a root in this batch is dropped,
        /// because it is written with that root. Any other reply passes, with ReplyToId set.
        /// </summary>
        private bool CheckNeedPostForReply(MessageBase message,SCChat srcChat)
        {
           
            var result = true;
            if (message.IsReply)
            {
                result = false;
                var hasFound=false;
                if (!message.HaveParentThread)
                {
                    var  parentTableName = typeof(SyncDetailEntity).GetTableAttribute().Name;
                    // Only cache entries for this chat are considered, matched case-insensitively
                    // on the id. Because the list is sorted by source creation time, the lookup
                    // below takes the earliest matching entry.
                    var allPosted = TMSingleBase<TCMessageCache>.Instance.ChatMessageMappingDBCache.Where(m=>m.SrcChatId.EqualsIgnoreCase(srcChat.Id)).OrderBy(x => x.SrcCreatedDateTime).ToList();
                    if (allPosted.Any())
                    {
                        // A reply's ThreadTimestamp is compared with the source id of posted
                        // messages to find its root on the destination.
                        var ipmortAsRootMessage = allPosted.Where(m=>m.SrcId==message.ThreadTimestamp).FirstOrDefault();
                        if (ipmortAsRootMessage!= null)
                        {
                            hasFound = true;
                          message.ReplyToId = new ReplyDto {DestMessageId = ipmortAsRootMessage.DestId, SlackMessageId = ipmortAsRootMessage.SrcId };

                        }
                        else
                        {
                            // When the root was never posted, or nothing from this chat is cached,
                            // the reply is pointed at the virtual root constant.
                            message.ReplyToId = new ReplyDto {DestMessageId = TCConstant.SlackReplyVirtualRootId, SlackMessageId =TCConstant.SlackReplyVirtualRootId };
                        }
                    }
                    else
                    {
                        message.ReplyToId = new ReplyDto {DestMessageId = TCConstant.SlackReplyVirtualRootId, SlackMessageId = TCConstant.SlackReplyVirtualRootId };

                    }

                    result = true;
                }
                DataPlugin.logger.Info("Reply message:{0}, get root parent:{1},can get:{2}", message.Timestamp,message.ThreadTimestamp,hasFound);
            }
            return result;
        }
        /// <summary>
        /// Each reply timestamp listed by a root is looked up among the reply messages of the same
        /// batch and attached to that root. Replies outside the batch are skipped. All messages,
        /// roots and replies alike, stay in the result. Example: root R lists T2 and T3, and the
        /// batch holds only T2. T2 is attached to R and flagged; T3 is ignored. The result is [R,
        /// T2].
        /// </summary>
        private List<MessageBase> ConvertMessageReplies(List<MessageBase> messages)
        {
            var result = new List<MessageBase>();
            var addedReplyIds = new List<string>();
            foreach (var message in messages)
            {
                if (message.IsReply== false)
                {
                    foreach (Reply reply in message.GetReplies())
                    {
                        var replyMessage = messages.FirstOrDefault(m => m.IsReply && m.Timestamp == reply.Timestamp);
                        // addedReplyIds stops a reply from being attached twice when several roots
                        // list the same timestamp.
                        if (replyMessage != null&&!addedReplyIds.Contains(replyMessage.Timestamp))
                        {

                            addedReplyIds.Add(replyMessage.Timestamp);
                            message.MessageReplies.Add(replyMessage);
                        }
                    }
                }
                result.Add(message);
            }
            foreach (var item in result)
            {
                // IsReply is checked so that a root whose timestamp happens to match is never
                // flagged.
                if (addedReplyIds.Contains(item.Timestamp) && item.IsReply)
                {
                   
                        item.HaveParentThread = true;
                    
                }
            }
            return result;
        }
        public GraphMessage GenerateGraphMessage(ConversationItem conversation)
        {
            // Only topics carry a subject. Every other item gets an empty subject.
            var subject = conversation is ConversationTopic ? (conversation as ConversationTopic)?.Subject : string.Empty;

            var graphMessage = new GraphMessage
            {
                Body = new GraphMessageBody { ContentType = "html", Content = conversation.Body },
                Subject = subject,
                Mentions = new List<GraphMention>(conversation.Mentions),
                Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                Importance = string.IsNullOrEmpty(conversation.Important) ? MessageImportance.Normal : MessageImportance.High,
                CreatedDateTime = conversation.PostedTime,
                LastEditedDateTime = conversation.ModifiedTime,
                From = new GraphIdentitySet
                {
                    User = new GraphMessageIdentityForUser { Id = conversation.PostedById, DisplayName = conversation.PostedBy }
                }
            };

            return graphMessage;
        }

        public GraphMessage GenerateReplyGraphMessage(ConversationItem replyMessage)
        {
            var graphMessage = new GraphMessage
            {
                Body = new GraphMessageBody { ContentType = "html", Content = replyMessage.IsDeleted ? SCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>",true,true) },
                Mentions = new List<GraphMention>(replyMessage.Mentions),
                Attachments = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                Importance = string.IsNullOrEmpty(replyMessage.Important) ? MessageImportance.Normal : MessageImportance.High,
                CreatedDateTime = replyMessage.PostedTime,
                LastEditedDateTime = replyMessage.ModifiedTime
            };

            return graphMessage;
        }

        private DateTime GetPostTime(ConversationItem message, DateTime lastMessageTime)
        {
            // DateTime.Parse throws when PostedTime cannot be parsed, and that exception ends the
            // ordering in GetMappingMessageHtml.
            var messageTime = DateTime.Parse(message.PostedTime);
            messageTime = messageTime.ToUniversalTime();
            return messageTime;

        }

        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }
            // A mapping is recorded only for a successful write whose data is a TCMessageHtml
            // wrapping an SCMessageHtml.
            if (!(pluginContext.OriginalDataObject is OperationResponse or))
            {
                return;
            }

            if (or.Result != OperationResult.Succeed)
            {
                return;
            }

            if (!(or.GetData() is TCMessageHtml groupTeam))
            {
                return;
            }

            if (!(groupTeam.OriginalObject is SCMessageHtml fSpace))
            {
                return;
            }
            var mapping = new ChatMessageHtmlMappingEntity
            {
                SrcId = fSpace.UniqueId,
                MessageHtmlName = fSpace.Name,
                DestId = groupTeam.UniqueId,
                ChatHtmlSyncToken = fSpace.GetLastModiedTime()
            };

            // Wait blocks until the database write completes, so the mapping is stored before
            // AfterWrite returns.
            ReportCenter.Instance.Database.ReplaceInto(new[] { mapping }).Wait();
        }
    }
}
