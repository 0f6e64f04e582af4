/*
 * Turns a chat's pinned-message items into pin or unpin operations on the mapped destination chat
 * before they are written. Source items are filtered by pin state and modification time, and the
 * destination chat is looked up through the service cache. The first call for a chat ID only
 * stores the filtered list in service.PinnedMessageCache and terminates the context. A call for a
 * chat already in that cache matches items against migrated message mappings from TCMessageCache
 * and produces Recovery, Update, Replace or Add entries. Those entries become AfterDataObject.
 */
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.GCommon.Utility;

namespace Data.Processor.TeamChat
{
    public class TCPinnedMessagesPlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }
            // Unlike the other plugins, the context is parsed directly here without a prior type
            // check.
            TCPluginContext tcPluginContext = AveObjectUtility.ParseObject<TCPluginContext>(pluginContext);

            if ((TCObjectLevel)tcPluginContext.TCDataType != TCObjectLevel.ChatPinMsgs)
            {
                return;
            }

            var service = tcPluginContext.TCService;
            var srcChat = AveObjectUtility.ParseObject<TCChat>(tcPluginContext.Parent);
            List<TCPinnedMessage> tcPinnedMessages = new List<TCPinnedMessage>();

            try
            {
                logger.Debug("Start to process plugin for pinned message, chat name:" + tcPluginContext.Parent?.Name);

                var srcMessages = AveObjectUtility.ParseObject<IEnumerable<DataItem>>(tcPluginContext.OriginalDataObject);
                var messageFilterTime = tcPluginContext.TCService.TCServiceDescriptor.MigrateConversationTime;

                logger.Info($"{srcChat}, Pinned Message Count:{srcMessages.Count()}, before filter:{messageFilterTime.ToString("o")}.");

                // Unpinned items are kept regardless of time, while pinned items are kept only
                // when modified after MigrateConversationTime. For example, a pinned item last
                // changed before that cutoff is dropped.
                List<TCPinnedMessage> filterPinnedMessages = srcMessages.OfType<TCPinnedMessage>()
                                                                         .Where(m => !m.IsPinned || m.LastModifiedTime > messageFilterTime).ToList();
                logger.Info($"{srcChat}, Pinned Message Count:{filterPinnedMessages.Count()}, after filter:{messageFilterTime.ToString("o")}.");

                if (!filterPinnedMessages.Any())
                {
                    logger.Info($"No Pinned Message need migrate for {srcChat}.");
                    return;
                }

                // Result blocks until the mapped destination chat is available; with ?., a null
                // task also gives null.
                var destChat = tcPluginContext.TCService.Cache.GetMappedChatAsync(srcChat.Id)?.Result;
                if (destChat == null)
                {
                    logger.Error($"Failed to get destination chat source:{srcChat}");
                    return;
                }

                // On the first call for this chat the filtered list is only cached and the context
                // is terminated, so nothing is written for it on this call. TryAdd keeps any entry
                // already present.
                if (!service.PinnedMessageCache.ContainsKey(srcChat.Id))
                {
                    service.PinnedMessageCache.TryAdd(srcChat.Id, filterPinnedMessages);
                    pluginContext.IsTerminate = true;
                    return;
                }

                // Collects every migrated message mapping for this source chat, matched by chat ID
                // without regard to case.
                var chatMessages = TMSingleBase<TCMessageCache>.Instance.ChatMessageMappingDBCache.Where((x) => x.SrcChatId.EqualsIgnoreCase(srcChat.Id))
                                                                                                   .OrderBy((sub) => sub.SrcCreatedDateTime)
                                                                                                   .ToHashSet();
                logger.Info($"Migrated messages count: {chatMessages?.Count}, for chat:{srcChat.Id}");

                // Only the first filtered item chooses the branch. If it is unpinned, the chat is
                // handled as an unpin and the other items are ignored; otherwise every filtered
                // item goes through the pin loop.
                if (!filterPinnedMessages.First().IsPinned)
                {
                    tcPinnedMessages.AddRange(ProcessUnPinnedMessage(filterPinnedMessages.First(), destChat, chatMessages));
                }
                else
                {
                    foreach (var item in filterPinnedMessages)
                    {
                        try
                        {
                            // When a source message maps more than once, the mapping with the
                            // latest destination modified time wins.
                            var matchMapping = chatMessages.Where((x) => x.SrcId.EqualsIgnoreCase(item.MessageID))
                                                           .OrderByDescending((sub) => sub.DstModifiedDateTime)
                                                           .FirstOrDefault();
                            // A missing mapping reports PinnedMessageNotMigrate on an empty-ID
                            // placeholder and terminates the whole context. Entries gathered so
                            // far are dropped, because AfterDataObject is never set.
                            if (matchMapping == null)
                            {
                                logger.Error($"Failed to get destination message mapping source:{item}");
                                var errorMessages = new TCPinnedMessage("", tcPluginContext.TCService, destChat);
                                ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(errorMessages, TCErrorCode.PinnedMessageNotMigrate));
                                pluginContext.IsTerminate = true;
                                return;
                            }
                            // The action is Update when the destination's pinned list already
                            // holds the mapped message, Replace when some other destination
                            // message is pinned, and Add otherwise. For example, a destination
                            // with message X pinned and a source mapping to Y gives Replace.
                            ActionType patchType = destChat.PinnedMessages.Value.Exists((x) => matchMapping.DestId.EqualsIgnoreCase(x.MessageID)) ?
                                ActionType.Update :
                                destChat.PinnedMessages.Value.Any((p) => p.IsPinned) ?
                                ActionType.Replace :
                                ActionType.Add;
                            var tcPinnedMessageItem = new TCPinnedMessage(matchMapping.DestId, tcPluginContext.TCService, destChat)
                            {
                                ActionType = patchType
                            };
                            // Links the destination operation back to its source item.
                            tcPinnedMessageItem.OriginalObject = item;

                            tcPinnedMessages.Add(tcPinnedMessageItem);
                            logger.Info($"Pinned message {tcPinnedMessageItem}, action:{patchType}");
                        }
                        catch (Exception e)
                        {
                            logger.Error($"Failed to process Pinned Message {item}. detail:{e}");
                            var response = e.GetOperationResponse<DataItem, TCErrorCode>(item);
                            ReportCenter.Instance.RecordFailedReport(response);
                        }
                    }
                }

                tcPluginContext.AfterDataObject = tcPinnedMessages;
                logger.Info("End to process plugin for pinned message, chat name:" + tcPluginContext.Parent?.Name);
            }
            catch (Exception e)
            {
                // Failures outside the per-item loop terminate the context and are only logged,
                // not reported.
                pluginContext.IsTerminate = true;
                logger.Error($"Failed to process Pinned Message {srcChat}. detail:{e}");
            }

        }

        /// <summary>
        /// Builds one Recovery entry, marked unpinned, for each destination message that is
        /// currently pinned. Every entry shares the source unpin item as OriginalObject, and that
        /// item's Name is set to its MessageID. A destination message with no migrated mapping is
        /// logged but still gets an entry.
        /// </summary>
        private List<TCPinnedMessage> ProcessUnPinnedMessage(TCPinnedMessage srcPinnedMessage, TCChat destChat, HashSet<TCMessageMappingInfo> chatMessages)
        {
            List<TCPinnedMessage> recoveryMessage = new List<TCPinnedMessage>();
            var destPinnedMessages = destChat.PinnedMessages.Value;
            foreach (var destPinnedMessage in destPinnedMessages)
            {
                if (destPinnedMessage.IsPinned)
                {
                    var match = chatMessages.FirstOrDefault((x) => x.DestId.EqualsIgnoreCase(destPinnedMessage.MessageID));
                    if (match == null)
                    {
                        logger.Error($"Not match for destination unpinned Message {destPinnedMessage}.");
                    }
                    var tcPinnedMessageItem = new TCPinnedMessage(destPinnedMessage.MessageID, destChat.TCService, destChat)
                    {
                        IsPinned = false,
                        ActionType = ActionType.Recovery
                    };
                    srcPinnedMessage.Name = srcPinnedMessage.MessageID;
                    tcPinnedMessageItem.OriginalObject = srcPinnedMessage;
                    recoveryMessage.Add(tcPinnedMessageItem);

                }
            }
            return recoveryMessage;
        }
    }
}
