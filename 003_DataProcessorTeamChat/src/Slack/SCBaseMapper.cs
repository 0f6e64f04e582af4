/*
 * Turns Slack chat messages (SCMessage) into destination chat messages (TCMessage) for a
 * destination chat found through the service cache when the mapper is built. Map first filters the
 * input to messages posted after a cutoff time or edited after it, folding edit events into the
 * messages they change and attaching replies to their thread roots. It then converts each message
 * through one MessageBaseToConversation and the subclass's abstract Generate methods, sorts the
 * results by post time, and can merge neighbouring results into size-bounded groups. Replies
 * travel either inside their root's body or, when posted on their own, behind a messageReference
 * card that points at the parent.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.Wrapper.Common;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Util.ChatUtil;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Subclasses supply the Generate methods that shape a converted ConversationItem into Graph
    /// message objects. This base class does the filtering, the conversion pipeline, the merging
    /// and the reply cards.
    /// </summary>
    public abstract class SCBaseMapper : IMapper
    {
        protected static readonly AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string htmlFolderServerRelativeUrl;
        /// <summary>
        /// GetPersonalPartUrl applies these replacements to a lowercased user principal name: an
        /// apostrophe becomes %27, and both @ and . become an underscore.
        /// </summary>
        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string> { { "'", "%27" }, { "@", "_" }, { ".", "_" } };

        /// <summary>
        /// This is the posting cutoff. Map seeds it from the service descriptor on every call, and
        /// GetNeedPostMessages raises it to the chat's last post time when that is later.
        /// </summary>
        private DateTime migrateConversationTime;
        protected readonly TCService tcService;
        protected readonly SCChat srcChat;
        protected readonly TCChat dstChat;
        /// <summary>
        /// This is the Name given to the reply cards that ConstructPostReplySeparatelyBody builds.
        /// Those cards leave ContentUrl and ThumbnaiUrl unset, so VerifyRootMessage checks this
        /// name to keep them from being rewritten as plain links.
        /// </summary>
        private readonly string replyMark = "6836468c-0fcc-8d53-f096-67ed58ca41cb" + "_SC";

        /// <summary>
        /// VerifyRootMessage calls this after any reply-card tag has been put in front of the topic
        /// body. VerifyRootMessage then prunes the returned attachments and rewrites the returned
        /// body.
        /// </summary>
        public abstract RootMessage GenerateRootMessage(ConversationItem conversation);

        public abstract RootMessage GenerateReplyRootMessage(ConversationItem replyMessage);

        /// <summary>
        /// ConvertMessages calls this to create the TCMessage shell. The shell's CreateTime later
        /// becomes CurrentThreadLastedModifiedTime.
        /// </summary>
        public abstract GraphMessage GenerateGraphMessage(ConversationItem conversation);

        public abstract GraphMessage GenerateReplyGraphMessage(ConversationItem replyMessage);

        public SCBaseMapper(TCService service, SCChat scChat)
        {
            this.tcService = service;
            this.srcChat = scChat;
            // Blocks on the cache lookup. A missing mapping is only logged, and dstChat stays
            // null, for which Map returns nothing.
            TCChat tempChat = service.Cache.GetMappedChatAsync(srcChat.Id).Result;
            if (tempChat is null)
            {
                logger.Error("Failed to get destination chat source ID:" + scChat.Id);
            }
            // This is called on the class rather than on an instance, so the services it sets are
            // shared. It runs even when no destination chat was found.
            BaseConverter.SetServices(srcChat.SCService, service);
            this.dstChat = tempChat;
        }

        /// <summary>
        /// Because this uses an as-cast, it yields null when the descriptor is some other type.
        /// </summary>
        protected TCServiceDescriptor tcServiceDescriptor => tcService.ServiceDescriptor as TCServiceDescriptor;

        public virtual async Task<IEnumerable<DataItem>> Map(IEnumerable<DataItem> dataItems)
        {
            // The cutoff is reset on every call, so a raise made inside GetNeedPostMessages during
            // an earlier call does not carry over to this one.
            migrateConversationTime = tcService.TCServiceDescriptor.MigrateConversationTime;
            logger.Info($"{srcChat}, Message Count:{dataItems.Count()}, before filter:{migrateConversationTime.ToString("o")}.");
            // Only SCMessage items take part; any other DataItem in the input is dropped here.
            var backupMessages = GetNeedPostMessages(dataItems.OfType<SCMessage>().ToList());
            logger.Info($"[Convert message], chat name:{srcChat.Name}, Message Count:{backupMessages.Count}");
            // With nothing to post, or no destination chat, no conversion runs at all.
            if (backupMessages.Count == 0 || dstChat == null) { return Enumerable.Empty<TCMessage>(); }
            // MapMessages is a lazy async stream, so no conversion happens until ToListAsync below
            // pulls the sorted sequence.
            var enumerable = MapMessages(backupMessages);
            var list = await OrderNeededPostedMessages(enumerable).ToListAsync();
            logger.Info($"[Convert message], need send message count after convert:{list.Count}");
            // Merging runs on the sorted list because BatchGroup groups neighbouring items, and
            // MergeMessages expects its input in created-time order.
            return tcService.TCServiceDescriptor.IsMergeMessages ? MergeMessages(list).ToList() : list;
        }

        #region Before Convert Messages

        /// <summary>
        /// Get the message which need to backup by checking the conversation upgrade time
        /// </summary>
        private List<SCMessage> GetNeedPostMessages(List<SCMessage> messages)
        {
            // This collects the messages that pass the time checks.
            List<SCMessage> replyStatus = new List<SCMessage>();
            logger.Info("The chat last post time is:{0},last edit time:{2},conversation time is:{1}.", srcChat.ChatLastPostTime, migrateConversationTime, srcChat.ChatLastEditTime.ToUniversalTime());
            // The post cutoff becomes the later of the descriptor time and the chat's last post
            // time, both in UTC. For example, with a descriptor time of 10:00 and a last post at
            // 12:00, the cutoff is 12:00.
            migrateConversationTime = srcChat.ChatLastPostTime.ToUniversalTime() > migrateConversationTime ? srcChat.ChatLastPostTime.ToUniversalTime() : migrateConversationTime;
            // The edit cutoff is never earlier than the post cutoff. A message posted at 11:00
            // under a 12:00 cutoff is still kept if its edit time is after both 12:00 and the
            // chat's last edit time.
            DateTime editMigrationTime = srcChat.ChatLastEditTime.ToUniversalTime() > migrateConversationTime ? srcChat.ChatLastEditTime.ToUniversalTime() : migrateConversationTime;
            // FormatMessages runs first, so edits are already folded in and change or delete
            // events are gone before any time check.
            foreach (SCMessage current in FormatMessages(messages))
            {
                //Recalculate the migrateTime
                migrateConversationTime = srcChat.ChatLastPostTime.ToUniversalTime() > migrateConversationTime ? srcChat.ChatLastPostTime.ToUniversalTime() : migrateConversationTime;
                // The comparison is strict, so a message stamped exactly at the cutoff is not kept
                // on its post time.
                if (current.Message.Time.ToUniversalTime() > migrateConversationTime)
                {
                    replyStatus.Add(current);
                }
                else if (current.Message.Editor != null)
                {
                    // An older message comes back only through a later edit. One without an editor
                    // falls through to the warning below.
                    if (current.Message.Editor.EditedTime.ToUniversalTime() > editMigrationTime)
                    {
                        replyStatus.Add(current);
                    }
                    else
                    {
                        logger.Warn("Can not add message id:{0},edit time:{1}.", current.Message.Timestamp, current.Message.Editor.EditedTime.ToUniversalTime());
                    }
                }
                else
                {
                    logger.Warn("Can not add message id:{0},post time:{1}.", current.Message.Timestamp, current.Message.Time.ToUniversalTime());
                }
            }
            // Replies are linked to roots that are in the same kept set. Those links decide below
            // whether each reply is posted on its own.
            replyStatus = GetMessageReplies(replyStatus);
            // Replies already carried inside a root's MessageReplies are dropped as separate
            // posts. Orphan replies stay and receive a ReplyToId.
            return replyStatus.Where(CheckNeedPostForReply).ToList();
        }

        /// <summary>
        /// Maps the timestamp of each edited message to its latest change event. Edits whose
        /// EditorId equals "U00", ignoring case, are skipped.
        /// </summary>
        private Dictionary<string, MessageChangedMessage> GetAllEditMessage(List<SCMessage> messages)
        {
            var result = new Dictionary<string, MessageChangedMessage>();
            foreach (var item in messages)
            {
                if (item.IsChangedMessage())
                {
                    var tempMsg = item.Message.ParseObject<MessageChangedMessage>();
                    tempMsg.UniqueId = item.Message.UniqueId;
                    if (!string.Equals(tempMsg.EditorId, "U00", StringComparison.OrdinalIgnoreCase))
                    {
                        bool addMessage = true;
                        try
                        {
                            // When two edits target the same message, the later one wins. The
                            // check parses both UniqueIds as doubles: for "12.5" stored and "12.7"
                            // new, the new edit replaces it. If either value fails to parse, the
                            // stored edit stays.
                            if (result.ContainsKey(tempMsg.OriginalMessage.Timestamp))
                            {
                                addMessage = false;
                                if (double.TryParse(result[tempMsg.OriginalMessage.Timestamp].UniqueId, out double first) && double.TryParse(tempMsg.UniqueId, out double second) && second > first)
                                {
                                    addMessage = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Warn("Can not convert the eidt message.{0}.Reason:{1}.", item.Message.UniqueId, ex);
                        }
                        if (addMessage)
                        {
                            // The indexer overwrites any earlier edit kept for the same original
                            // timestamp.
                            result[tempMsg.OriginalMessage.Timestamp] = tempMsg;
                        }
                        else
                        {
                            logger.Info("The changed message needn't update into cache.{0}.", tempMsg.UniqueId);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Change and delete events are dropped as messages of their own. Ordinary messages take
        /// their text and blocks from their latest edit. Edits whose original is not in the list
        /// are rebuilt from the original that the edit event carries.
        /// </summary>
        private List<SCMessage> FormatMessages(List<SCMessage> messages)
        {
            List<SCMessage> messageNeedPosts = new List<SCMessage>();
            var editMessages = GetAllEditMessage(messages);
            foreach (SCMessage item in messages)
            {
                if (item.IsChangedMessage())
                {
                    logger.Info("Current message is changed message ,no need backup." + item.Message.Timestamp + ".");
                    continue;
                }
                else if (item.IsDeletedMessage())
                {
                    logger.Info("Current message is deleted message ,no need backup." + item.Message.Timestamp + ".");
                    continue;
                }
                else
                {
                    // The edit is applied only when the message also has an Editor set.
                    if (editMessages.ContainsKey(item.Message.Timestamp) && item.Message.Editor != null)
                    {
                        logger.Info("Replace the message info:" + item.Message.Timestamp + ".");
                        item.Message.Text = editMessages[item.Message.Timestamp].Text;
                        item.Message.Blocks = editMessages[item.Message.Timestamp].Blocks;
                        // Removing the entry keeps the loop below from rebuilding a second copy of
                        // this message from the edit event.
                        editMessages.Remove(item.Message.Timestamp);
                    }
                    messageNeedPosts.Add(item);
                }
            }
            // The keys left here are edits whose original message did not appear in this batch.
            foreach (var item in editMessages.Keys)
            {
                var tempMessage = editMessages[item].OriginalMessage;
                // This blocks on the async initialisation. Only a Success result is added, so any
                // other result silently drops the edit.
                var toConverMessage = SlackBaseConverter.SCService.InitializeProperties(new SCMessage(tempMessage, SlackBaseConverter.SCService, srcChat)).Result;
                if (toConverMessage.Result == OperationResult.Success)
                {
                    var msg = toConverMessage.DataObject as SCMessage;
                    msg.Message.Text = editMessages[item].Text;
                    msg.Message.Blocks = editMessages[item].Blocks;
                    // The UniqueId of a rebuilt message is reset to its own timestamp.
                    msg.Message.UniqueId = msg.Message.Timestamp;
                    // For an edited reply whose subtype is thread_broadcast, the message is turned
                    // into its own thread root. Its UniqueId gets a "_broadCast" suffix, which
                    // ConvertMessages later detects in order to shift its post time.
                    if (editMessages[item].IsReply && msg.Message.Subtype == "thread_broadcast")
                    {
                        //Broadcast reply message,set the timestamp to new id
                        msg.Message.ThreadTimestamp = msg.Message.Timestamp;
                        msg.Message.UniqueId = msg.Message.Timestamp + "_broadCast";
                    }
                    messageNeedPosts.Add(msg);
                }
            }
            return messageNeedPosts;
        }

        /// <summary>
        /// Non-replies always pass. A reply whose root is in this batch (HaveParentThread) is
        /// rejected because it is posted inside that root. Any other reply passes and gets a
        /// ReplyToId for its reply card.
        /// </summary>
        private bool CheckNeedPostForReply(SCMessage message)
        {
            bool result = true;
            if (message.Message.IsReply)
            {
                result = false;
                if (!message.Message.HaveParentThread)
                {
                    //reply message's parent message is not in this loop
                    string mappingTableName = typeof(ChatMessageMappingEntity).GetTableAttribute().Name;
                    // This uses the cached mapping rows for this chat, sorted by source creation
                    // time. The FirstOrDefault below therefore picks the earliest-created mapping
                    // whose SrcId matches the thread timestamp.
                    var mappingInfos = TMSingleBase<TCMessageCache>.Instance.ChatMessageMappingDBCache.Where(x => x.SrcChatId.EqualsIgnoreCase(message.Chat.Id)).OrderBy(sub => sub.SrcCreatedDateTime).ToList();
                    if (mappingInfos.Any())
                    {
                        var parentMapping = mappingInfos.Where(m => m.SrcId == message.Message.ThreadTimestamp).FirstOrDefault();
                        if (parentMapping is not null)
                        {
                            message.Message.ReplyToId = new ReplyDto() { DestMessageId = parentMapping.DestId, SlackMessageId = parentMapping.SrcId };
                        }
                        else
                        {
                            // When the parent was never mapped, the reply points at the virtual
                            // root id. ConstructPostReplySeparatelyBody treats that id as "keep
                            // the default preview and sender".
                            message.Message.ReplyToId = new ReplyDto() { DestMessageId = TCConstant.SlackReplyVirtualRootId, SlackMessageId = TCConstant.SlackReplyVirtualRootId };
                        }
                    }
                    else
                    {
                        message.Message.ReplyToId = new ReplyDto() { DestMessageId = TCConstant.SlackReplyVirtualRootId, SlackMessageId = TCConstant.SlackReplyVirtualRootId };
                    }
                    result = true;
                }
                logger.Info("Current message is reply,need post separately:{1}.{0}.", message.Name, result);
            }
            return result;
        }

        /// <summary>
        /// For each non-reply, GetReplies gives the timestamps of its replies. Any of those replies
        /// found in the list is added to the root's MessageReplies, and processedIds makes sure
        /// each reply is attached only once. Every input message, replies included, stays in the
        /// result in input order.
        /// </summary>
        private List<SCMessage> GetMessageReplies(List<SCMessage> messages)
        {
            List<SCMessage> results = new List<SCMessage>();
            List<string> processedIds = new List<string>();
            foreach (var item in messages)
            {
                if (!item.Message.IsReply)
                {
                    foreach (var reply in item.Message.GetReplies())
                    {
                        // This is a linear search for each listed reply, so the cost grows with
                        // roots × replies × list size.
                        var replyMessage = messages.FirstOrDefault(m => m.Message.IsReply && m.Message.Timestamp == reply.Timestamp);
                        if (replyMessage is not null && !processedIds.Contains(reply.Timestamp))
                        {
                            processedIds.Add(reply.Timestamp);
                            item.Message.MessageReplies.Add(replyMessage.Message);
                        }
                    }
                }
                results.Add(item);
            }
            // This second pass is needed because a reply can come before its root in the list and
            // would be missed during the first loop.
            foreach (var item in results)
            {
                if (processedIds.Contains(item.Message.Timestamp) && item.Message.IsReply)
                {
                    item.Message.HaveParentThread = true;
                }
            }
            return results;
        }

        #endregion Before Convert Messages

        #region Merge Messages

        /// <summary>
        /// mergeCondition hands the decision to TCMessage.CanMerge. The descriptor threshold is
        /// multiplied by 1024 before it is passed to BatchGroup; for example, 28 becomes 28672.
        /// </summary>
        private IEnumerable<TCMessage> MergeMessages(IEnumerable<TCMessage> messages)
        {
            Func<TCMessage, List<TCMessage>, bool> mergeCondition = (a, b) => a.CanMerge(b);
            CheckBreakMergeState(messages);

            //convertedMessage must be messages order by created time
            foreach (var item in messages.BatchGroup((long)(tcService.TCServiceDescriptor.MergeMessageThresHold * 1024), mergeCondition))
            {
                // A group with one member is passed through unchanged rather than wrapped.
                if (item.Count() == 1)
                {
                    yield return item.First();
                    continue;
                }

                // The first message of a group supplies the merged message's source message, chat,
                // name and thread times.
                var tempMessage = item.First();
                var tempGraphMessage = CombineRootMessage(item);

                // MergedMessages keeps the original group. FullSize is the UTF-8 byte count of the
                // combined root serialised as JSON.
                TCMessage mergeMessage = new TCMessage(tempMessage.Message, tcService, tempMessage.Chat)
                {
                    RootMessage = tempGraphMessage,
                    MessageSize = tempGraphMessage.GetSize(),
                    FullSize = Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(tempGraphMessage)),
                    MergedMessages = item,
                    Name = tempMessage.Name,
                    FullPath = dstChat.FullPath + "\\" + tempMessage.Name,
                    ActionType = ActionType.Create,
                    CurrentThreadLastedModifiedTime = tempMessage.CurrentThreadLastedModifiedTime,
                    CurrentThreadPostTime = tempMessage.CurrentThreadPostTime
                };
                logger.Debug($"Merged message count:{mergeMessage.MergedMessages.Count()}");
                yield return mergeMessage;
            }
        }

        private void CheckBreakMergeState(IEnumerable<TCMessage> messages)
        {
            for (int index = 0; index < messages.Count(); index++)
            {
                var sub1 = messages.ElementAt(index);
                var sub2 = messages.ElementAtOrDefault(index + 1);
            }
        }

        /// <summary>
        /// Concatenates each body, wrapped with AppendHtmlDiv and followed by &lt;br&gt;, and
        /// collects all attachments and hosted contents. Mentions are renumbered into one running
        /// sequence, and the highest importance found is kept.
        /// </summary>
        private RootMessage CombineRootMessage(IEnumerable<TCMessage> mergedMessages)
        {
            var content = new StringBuilder();
            List<GraphMessageAttachment> mergedAttachments = new List<GraphMessageAttachment>();
            List<GraphMention> mentions = new List<GraphMention>();
            // The counter runs across all merged messages, so mention ids stay unique in the
            // combined message.
            var mentionId = 0;
            List<GraphHostedContent> hostedContent = new List<GraphHostedContent>();
            string importance = "normal";
            foreach (var item in mergedMessages)
            {
                var tempGraphMessage = item.RootMessage;
                var tempContent = tempGraphMessage.Body.Content;
                if (tempGraphMessage.Attachments is not null)
                {
                    mergedAttachments.AddRange(tempGraphMessage.Attachments);
                }
                if (tempGraphMessage.Mentions is not null && tempGraphMessage.Mentions.Count > 0)
                {
                    // This maps old mention ids to new ones for a single message. For example,
                    // after message A took 0 and 1, message B's mentions 0, 0, 1 become 2, 2, 3,
                    // with the map {0→2, 1→3}.
                    Dictionary<int, int> mapIds = new Dictionary<int, int>();
                    foreach (var mention in tempGraphMessage.Mentions)
                    {
                        if (!mapIds.ContainsKey(mention.Id))
                        {
                            mapIds.Add(mention.Id, mentionId);
                            mention.Id = mentionId++;
                        }
                        else
                        {
                            mention.Id = mapIds[mention.Id];
                        }
                        mentions.Add(mention);
                    }
                    HtmlDocument htmlDocument = new HtmlDocument();
                    htmlDocument.LoadHtml(tempContent);
                    // This rewrites the id of every <at> element using the same map, so the body
                    // stays in step with the Mentions list. SelectNodes returning null means there
                    // are no tags.
                    foreach (var ele in htmlDocument.DocumentNode.SelectNodes("//at") ?? Enumerable.Empty<HtmlNode>())
                    {
                        string tempId = ele.GetAttributeValue("id", null);
                        // int.Parse throws on an id that is not a number. An id missing from the
                        // map is left as it was.
                        if (!string.IsNullOrEmpty(tempId) && mapIds.TryGetValue(int.Parse(tempId), out int newId))
                        {
                            ele.SetAttributeValue("id", newId.ToString());
                        }
                    }
                    // The HTML is re-serialised only for messages that had mentions; other bodies
                    // are appended unchanged.
                    tempContent = htmlDocument.DocumentNode.OuterHtml;
                }
                content.Append(tempContent.AppendHtmlDiv() + "<br>");
                if (tempGraphMessage.HostedContents is not null)
                {
                    hostedContent.AddRange(tempGraphMessage.HostedContents);
                }
                // Because importance starts at "normal" (rank 1), an unrecognised value (rank 0)
                // never lowers it.
                if (this.ImportantLevel(importance) < this.ImportantLevel(tempGraphMessage.Importance))
                {
                    importance = tempGraphMessage.Importance;
                }
            }
            // The whole concatenation is wrapped once more in an outer div. Subject is cleared.
            return new RootMessage
            {
                Body = new MessageBody { ContentType = "html", Content = content.ToString().AppendHtmlDiv() },
                Subject = null,
                Mentions = mentions,
                Attachments = mergedAttachments,
                HostedContents = hostedContent,
                Importance = importance
            };
        }

        /// <summary>
        /// The ranks are normal 1, high 2 and urgent 3, matched with EqualsIgnoreCaseChat. Any
        /// other value ranks 0.
        /// </summary>
        private int ImportantLevel(string importance1)
        {
            if ("normal".EqualsIgnoreCaseChat(importance1))
            {
                return 1;
            }
            else if ("high".EqualsIgnoreCaseChat(importance1))
            {
                return 2;
            }
            else if ("urgent".EqualsIgnoreCaseChat(importance1))
            {
                return 3;
            }
            return 0;
        }

        #endregion Merge Messages

        public virtual IAsyncEnumerable<TCMessage> OrderNeededPostedMessages(IAsyncEnumerable<TCMessage> messages)
        {
            // This sorts by the post-time string. Strings in the round-trip "o" format with the
            // same offset sort in time order. Subclasses may override the ordering.
            return messages.OrderBy(m => m.CurrentThreadPostTime);
        }

        #region Convert Messages

        public async IAsyncEnumerable<TCMessage> MapMessages(IEnumerable<SCMessage> messages)
        {
            // One converter is shared by every message in the batch. Conversion runs one message
            // at a time, in input order.
            MessageBaseToConversation converter = new MessageBaseToConversation(srcChat, dstChat.TCService, false);
            foreach (var message in messages)
            {
                var converMsg = await ConvertMessages(message, converter);
                // A null result (deleted or empty conversion) is skipped rather than yielded.
                if (converMsg is not null) { yield return converMsg; }
            }
        }

        private async Task<TCMessage> ConvertMessages(SCMessage chatMessage, MessageBaseToConversation converter)
        {
            try
            {
                // The converted item is disposed when this method leaves, so nothing after return
                // may rely on it.
                using var tempCov = converter.PostConvert(chatMessage.Message, false);
                // A deleted message yields null, which MapMessages drops.
                if (tempCov is null || tempCov.IsDeleted) { return null; }
                var graphMessage = GenerateGraphMessage(tempCov);
                TCMessage tcMessage = new TCMessage(graphMessage, tcService, dstChat);
                tcMessage.FullPath = dstChat.FullPath + "\\" + tcMessage.Name;
                // The report entries for the replies carried in MessageReplies all share this
                // parent path.
                tcMessage.RelyMessages = GenerateReplyTCMessagesForReport(chatMessage, converter, tcMessage.FullPath);
                chatMessage.Size = tempCov.Size;
                // The root goes through reply-card insertion, attachment pruning and size checks.
                // Its CreatedDateTime and From are then cleared.
                var rootMessage = VerifyRootMessage(tempCov, chatMessage, converter);
                rootMessage.CreatedDateTime = null;
                rootMessage.From = null;
                tcMessage.RootMessage = rootMessage;
                tcMessage.Message.Attachments = rootMessage.Attachments;
                tcMessage.MessageSize = rootMessage.GetSize();
                tcMessage.FullSize = Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(rootMessage));
                // FullPath is recomputed because Name was just replaced with the source message's
                // name.
                tcMessage.Name = chatMessage.Name;
                tcMessage.FullPath = dstChat.FullPath + "\\" + tcMessage.Name;
                tcMessage.ActionType = ActionType.Create;
                tcMessage.CurrentThreadLastedModifiedTime = graphMessage.CreateTime;
                tcMessage.OriginalObject = chatMessage;
                tcMessage.ReplaceIds = new List<string>(tempCov.ReplaceIds);
                tcMessage.CurrentThreadPostTime = tempCov.IsDeleted ? "" : tempCov.PostedTime;
                // A broadcast copy's post time is moved 10 ms later. For example, 12:00:00.000Z
                // becomes 12:00:00.010Z, so it sorts after items sharing its original time.
                if (chatMessage.Message.UniqueId.EndsWith("_broadCast"))
                {
                    tcMessage.CurrentThreadPostTime = tcMessage.CurrentThreadPostTime.ToUniversalTime().AddMilliseconds(10).ToString("o");
                }
                if (tcMessage.ActionType == ActionType.Create)
                {
                    // UploadLargeMessageToSP only logs a warning for a root larger than 4 MiB.
                    await UploadLargeMessageToSP(rootMessage);
                }
                return tcMessage;
            }
            catch (Exception ex)
            {
                // The error is logged with the source timestamp and then rethrown. A single
                // failure therefore ends the MapMessages stream and the whole Map call.
                logger.Error("Convert message:{1}, failed.Reason:{0}.", ex, chatMessage.Message.Timestamp);
                throw;
            }
        }

        /// <summary>
        /// Builds a placeholder TCMessage with an empty body and no sender. It carries the source
        /// client message id and has both created and edited times set to the post time in "o"
        /// format.
        /// </summary>
        private async Task<TCMessage> ConvertMessages(SCMessage chatMessage)
        {
            TCMessage tcMessage = new TCMessage(new GraphMessage
            {
                Id = chatMessage.Message.ClientMsgId,
                Body = new GraphMessageBody(),
                Subject = null,
                Mentions = new List<GraphMention>(),
                Attachments = new List<GraphMessageAttachment>(),
                Importance = MessageImportance.Normal,
                CreatedDateTime = chatMessage.Message.Time.ToString("o"),
                LastEditedDateTime = chatMessage.Message.Time.ToString("o"),
                From = new GraphIdentitySet()
            }, tcService, dstChat);
            // The path is set again below, once Name has been replaced with the source message's
            // name.
            tcMessage.FullPath = dstChat.FullPath + "\\" + tcMessage.Name;
            tcMessage.Name = chatMessage.Name;
            tcMessage.ActionType = ActionType.Create;
            tcMessage.FullPath = dstChat.FullPath + "\\" + tcMessage.Name;
            tcMessage.OriginalObject = chatMessage;
            return tcMessage;
        }

        /// <summary>
        /// Each non-null reply becomes a placeholder TCMessage under the parent's path. The
        /// overload it calls has no await, so .Result returns at once.
        /// </summary>
        private List<TCMessage> GenerateReplyTCMessagesForReport(SCMessage chatMessage, MessageBaseToConversation converter, string destPath)
        {
            List<TCMessage> result = new List<TCMessage>();
            foreach (MessageBase reply in chatMessage.Message.MessageReplies)
            {
                if (reply is not null)
                {
                    var newChatMessage = new SCMessage(reply, SlackBaseConverter.SCService, srcChat);
                    var tempMessage = ConvertMessages(newChatMessage).Result;
                    if (tempMessage is not null)
                    {
                        tempMessage.FullPath = destPath;
                        result.Add(tempMessage);
                    }
                }
            }
            return result;
        }

        #endregion Convert Messages

        /// <summary>
        /// Append the bodies of the topic's replies to the root message.
        /// </summary>
        private string AddReply(ConversationItem topic)
        {
            // When there are no replies this returns an empty string. Otherwise each reply is
            // prefixed with <br/> and rendered by ToHtmlStringForSlack(true).
            StringBuilder stringBuilder = new StringBuilder();
            if (topic.Replies.Count > 0)
            {
                logger.Info("Add the reply body into root message.count:{0}.Root message:{1}.", topic.Replies.Count, topic.Id);
                foreach (var item in topic.Replies)
                {
                    stringBuilder.Append("<br/>");
                    stringBuilder.Append(item.ToHtmlStringForSlack(true));
                }
            }
            return stringBuilder.ToString();
        }

        private static string GetPersonalPartUrl(string userPrincipalName)
        {
            string replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(a =>
            {
                replaceUser = replaceUser.Replace(a.Key, a.Value);
            });
            return replaceUser;
        }

        private RootMessage VerifyRootMessage(ConversationItem topic, SCMessage originalMessage, MessageBaseToConversation converter)
        {
            RootMessage rootMessage = null;
            try
            {
                //Construct post reply message separately
                ConstructPostReplySeparatelyBody(topic, originalMessage, converter);
                // GenerateRootMessage sees the topic after the reply-card tag and card were added,
                // so both can appear in the result.
                rootMessage = GenerateRootMessage(topic);
                if (rootMessage.Mentions is null)
                {
                    rootMessage.Mentions = new List<GraphMention>();
                }
                HtmlDocument htmlDocument = new HtmlDocument();
                htmlDocument.LoadHtml(rootMessage.Body.Content);
                // Attachments whose Id does not appear in the body text (ignoring case) are
                // removed. The reply card survives because its tag carries the same id.
                if (rootMessage.Attachments is null)
                {
                    rootMessage.Attachments = new List<GraphMessageAttachment>();
                }
                else
                {
                    rootMessage.Attachments.RemoveAll(a => !rootMessage.Body.Content.ContainsIgnoreCase(a.Id));
                }

                var unMappedAttachment = new List<string>();
                foreach (var item in rootMessage.Attachments)
                {
                    //Is not a valid attachment, maybe caused by slack message exported error, we need format it into clickable link
                    if (string.Equals(item.ContentUrl, item.ThumbnaiUrl) && !string.Equals(item.Name, replyMark))
                    {
                        unMappedAttachment.Add(item.Id);
                        // This text replacement matches only the exact empty-element spelling
                        // <attachment id="…"></attachment>. Any other spelling of the tag is left
                        // as it is.
                        htmlDocument.LoadHtml(htmlDocument.DocumentNode.OuterHtml.Replace("<attachment id=\"" + item.Id + "\"></attachment>", $"<div><a href=\"{item.ContentUrl}\" title=\"{item.ContentUrl}\" target=\"_blank\" rel=\"noreferrer noopener\" tabindex=\"-1\">{item.Name}</a></div>"));
                    }
                    // The thumbnail URL is cleared on every kept attachment.
                    item.ThumbnaiUrl = null;
                }
                rootMessage.Body.Content = htmlDocument.DocumentNode.OuterHtml;

                //Add reply root message.
                rootMessage.Body.Content = rootMessage.Body.Content + this.AddReply(topic);
                // Converted attachments are removed only after the loop, since the list is being
                // enumerated above.
                rootMessage.Attachments.RemoveAll(c => unMappedAttachment.Contains(c.Id));
                VerifyMessageSizeAfterShrink(rootMessage);
            }
            catch (Exception ex)
            {
                // If the root was already built, the error is logged and the root is returned
                // without hosted contents, possibly with a partly updated body. If
                // GenerateRootMessage itself failed, the exception is rethrown.
                string message = rootMessage is null ? "" : rootMessage.Body.Content;
                logger.Warn("VerifyRootMessage,Exception:" + ex.ToString() + ",message:" + message + "");
                if (rootMessage is not null)
                {
                    rootMessage.HostedContents = null;
                }
                else
                {
                    throw ex;
                }
            }
            return rootMessage;
        }

        private void ConstructPostReplySeparatelyBody(ConversationItem topic, SCMessage originalMessage, MessageBaseToConversation converter)
        {
            ReplyDto reply = originalMessage.Message.ReplyToId;
            // This acts only on replies that CheckNeedPostForReply gave a destination id.
            if (!string.IsNullOrEmpty(reply?.DestMessageId))
            {
                //Add reply card after each topic's body except topic.
                topic.Body = $"<attachment id=\"{reply.DestMessageId}\"></attachment>" + topic.Body;
                // The defaults are the virtual preview text and the service account as sender. A
                // virtual-root target keeps these defaults.
                var previewMessage = TCConstant.SlackReplyVirtualMessage;
                var previewUserId = tcService.Cache.ServiceAccount.Id;
                var previewUserName = tcService.Cache.ServiceAccount.DisplayName;
                if (reply.DestMessageId == TCConstant.SlackReplyVirtualRootId)
                {
                    //For the reply has mapped to root message, maybe the destination is not exist.
                    previewMessage = TCConstant.SlackReplyVirtualMessage;
                }
                else
                {
                    try
                    {
                        // For a real parent, the source message is looked up in the Slack message
                        // cache. If it is found, the preview switches to SlackReplyMessage. If the
                        // author's user mapping does not fail, the sender becomes that mapped
                        // user. Lookup errors are logged and the defaults stay.
                        var repplyMessage = TMSingleBase<SCMessageCache>.Instance.GetMessage(originalMessage.Chat, reply.SlackMessageId);
                        if (repplyMessage is not null)
                        {
                            previewMessage = TCConstant.SlackReplyMessage;
                            var slackUserUtility = new SlackUserUtility(SlackBaseConverter.SCService);
                            var destUser = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(SlackBaseConverter.SCService.SlackChatService, repplyMessage.UserId, "");
                            if (destUser.Result != OperationResult.Failed)
                            {
                                previewUserName = destUser.DataObject.GetViewDisplayName(TCUserMappingHandler.Instance);
                                previewUserId = destUser.DataObject.Id;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Can not get the preview message with message id:{0}.Reason:{1}.", reply.SlackMessageId, ex.ToString());
                    }
                }
                var body = new ReplyMessageContentBody { MessageId = reply.DestMessageId, MessagePreview = previewMessage, MessageSender = new GraphIdentitySet { User = new GraphMessageIdentityForUser { Id = previewUserId, UserIdentityType = "aadUser", DisplayName = previewUserName } } };
                // The card's Id matches the tag prepended to the body, which lets it pass the
                // attachment pruning in VerifyRootMessage.
                var replyAttachement = new GraphMessageAttachment { Id = reply.DestMessageId, ContentType = "messageReference", Content = JsonConvert.SerializeObject(body), Name = replyMark };
                // The card is stored by destination id, overwriting any attachment already stored
                // under that key.
                topic.Attachments[reply.DestMessageId] = replyAttachement;
            }
        }

        private string GetPreviewMessage(string messageId, SCChat chat)
        {
            // The default text is returned when the cached message is missing, when its text is
            // empty, or when the lookup throws.
            string previewMessage = "Slack Direct Message";
            //Get prview message.
            try
            {
                var repplyMessage = TMSingleBase<SCMessageCache>.Instance.GetMessage(chat, messageId);
                if (repplyMessage is not null)
                {
                    previewMessage = repplyMessage.Text.IsNullOrEmpty() ? previewMessage : repplyMessage.Text;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Can not get the preview message with message id:{0}.Reason:{1}.", messageId, ex.ToString());
            }
            return previewMessage;
        }

        /// <summary>
        /// Image size is bigger than maximum message size, we need convert it into links.
        /// </summary>
        private void VerifyMessageSizeAfterShrink(RootMessage rootMessage)
        {
            // The limit is 1024 × 4096 = 4,194,304 bytes of serialised JSON. Nothing changes below
            // that size or when there are no hosted contents.
            int size = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(rootMessage)).Length;
            if (size > 1024 * 4096 && rootMessage.HostedContents is not null)
            {
                logger.Debug($"Current message's size is bigger than 4MB, will convert it into links, size: {size}, hostedContentCount:{rootMessage.HostedContents.Count}");
                HtmlDocument htmlDocument = new HtmlDocument();
                htmlDocument.LoadHtml(rootMessage.Body.Content);
                var imgNodes = htmlDocument.DocumentNode.SelectNodes("//img");
                Dictionary<string, string> linkContentMapping = new Dictionary<string, string>();
                if (imgNodes is not null && imgNodes.Count > 0)
                {
                    foreach (var tempImgNode in imgNodes)
                    {
                        // An <img> whose HTML contains a hosted content's TemporaryId is replaced
                        // by a FileLinkFormat link built from that content's SPUrl, and the
                        // content is dropped. The size is not checked again afterwards.
                        if (rootMessage.HostedContents.Any(sub => tempImgNode.OuterHtml.Contains(sub.TemporaryId)))
                        {
                            var foundHostedContent = rootMessage.HostedContents.First(sub => tempImgNode.OuterHtml.Contains(sub.TemporaryId));
                            linkContentMapping[tempImgNode.OuterHtml] = string.Format(SCConstant.FileLinkFormat, foundHostedContent.SPUrl, foundHostedContent.SPUrl);
                            rootMessage.HostedContents.Remove(foundHostedContent);
                        }
                    }
                }
                // The replacements are applied to the body text after the loop. They are keyed by
                // the image's full outer HTML, so identical tags share one entry.
                linkContentMapping.ForEachChat(sub =>
                {
                    rootMessage.Body.Content = rootMessage.Body.Content.Replace(sub.Key, sub.Value);
                });
            }
        }

        private async Task UploadLargeMessageToSP(RootMessage message)
        {
            // This compares GetSize against the same 4 MiB limit and only writes a log entry.
            if (message.GetSize() > 1024 * 4096)
            {
                logger.Warn("Current message after convert size is bigger than 4 MB:{0}.", message.Body.Content);
            }
        }

        /// <summary>
        /// Add file permission base on chat members
        /// </summary>
        private void AddRoleAssignmentForChatMember(IAveFile file)
        {
            this.tcService.Cache.PackageData.ReturnRelativeUrl();
            // The file is opened through the MSP folder wrapper. Its ID becomes ObjectId in the
            // assignment built below.
            AveMSPFile aveMSPFile = new AveMSPFile(AzureConfiguration.MSPFolder, file.ParentFolder.ServerRelativeUrl, false);
            aveMSPFile.GetCurrentDocument(new AveItemFieldCollectionInfo() { ServerRelativeUrl = file.ServerRelativeUrl });
            var assignment = new AzureRoleAssignmentInfo
            {
                ScopeId = Guid.NewGuid(),
                ObjectId = aveMSPFile.ID.ToString("D"),
                ObjectType = 2,
                Assignments = new List<AzureAssignment>(),
                RoleDefWebId = this.tcService.Cache.UserSite.ID.ToString("D"),
                RoleDefWebUrl = this.tcService.Cache.UserSite.ServerRelativeUrl,
                ObjectUrl = file.ServerRelativeUrl
            };

            var contributionRole = file.Web.RoleDefinitions.GetByType(AveRoleType.Contribute);
            // Each chat member that maps to a security user through id, or through e-mail when
            // available, gets the Contribute role on the file. A failure for one member is logged
            // and the loop moves on.
            foreach (var item in this.srcChat.Members)
            {
                try
                {
                    var user = TCUserMappingHandler.Instance.GetSecurityUser<TCErrorCode>(SlackBaseConverter.SCService.SlackChatService, item.Id, item.Profile?.Email, false);
                    if (user.Result == OperationResult.Success)
                    {
                        AzureAssignment azureAssignment = new AzureAssignment();
                        azureAssignment.RoleId = contributionRole.ID;
                        azureAssignment.PrincipalId = user.DataObject.SID;
                        azureAssignment.Type = 0;
                        assignment.Assignments.Add(azureAssignment);
                    }
                    logger.Info("Add permission for user " + user.DataObject.DisplayName + " in file: " + file.Name + ".");
                }
                catch (Exception e)
                {
                    logger.Error(string.Format("Failed to add access permission for user {0}, detail:{1}.", item.Id, e));
                }
            }

            // Inheritance is broken and the assignments are restored only when at least one member
            // was mapped. The restore options keep existing assignments and permissions rather
            // than overwriting them.
            if (assignment.Assignments.Count > 0)
            {
                aveMSPFile.SPFile.Item.BreakRoleInheritance(false);
                AveMObjectSecurity securityDest = AveMObjectSecurity.CreateInstance(aveMSPFile.AveSPItem);
                securityDest.Restore(assignment, new SecurityRestoreOption() { CopyRoleAssignments = false, OverWriteItemPermission = false, OverWritePermission = false });
                _ = securityDest.SecurityStatus;
            }
        }
    }
}
