/*
 * Turns the results of chat migration steps into job reports and source-to-destination id
 * mappings. Initialize attaches the plugin's throttling, error and report handlers to the
 * DataService and its report center. After each read, write or delete, RecordReport sorts the
 * step's OperationResponse into a failed, skipped, warning or succeeded report. After a write,
 * RecordMapping also stores id mappings in the shared ReportCenter and TCMappingCache and adds
 * per-type mapping rows to the TCReportCenter. The platform comes from the static
 * TCReportCenter.PlatformType, which is read rather than set here.
 */
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Resource;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public partial class TCReportPlugin : DataPlugin
    {
        public TCReportPlugin()
        {
        }

        ConcurrentDictionary<string, OperationResponse> chatReportMapping = new ConcurrentDictionary<string, OperationResponse>();

        public override void Initialize(DataPluginContext pluginContext)
        {
            DataService dataService = pluginContext.DataService;
            // Delegate.Combine adds this handler after any already attached and keeps them all;
            // when none is attached it returns just the new handler.
            dataService.OnThrottlingErrorOccurred = (OnThrottlingErrorOccurredEventHandler)Delegate.Combine(dataService.OnThrottlingErrorOccurred, new OnThrottlingErrorOccurredEventHandler(this.OnThrottlingErrorOccurred));
            dataService.OnErrorOccurred = (OnErrorOccurredEventHandler)Delegate.Combine(dataService.OnErrorOccurred, new OnErrorOccurredEventHandler(this.OnErrorOccurred));

            var reportCenter = dataService.ReportCenter;
            reportCenter.RecordReport = (RecordReportEventHandler)Delegate.Combine(reportCenter.RecordReport, new RecordReportEventHandler(RecordReport));
            // Unlike the handlers above, this is a plain assignment, so it replaces any
            // OnAPICalled handler set earlier.
            dataService.OnAPICalled = new Action<HttpRequestMessage, HttpResponseMessage>(ReportCenter.Instance.SaveAPICall);
        }

        /// <summary>
        /// Runs through the report center's RecordReport delegate. It saves a chat mapping by
        /// source id only when the report center is a TCReportCenter and the source object is the
        /// chat type of the current platform; other source types pass through without effect.
        /// </summary>
        public void RecordReport(DataService dataService, DataEventArgs<DataContainer> args)
        {
            var chatReportCenter = dataService.ReportCenter as TCReportCenter;
            if (chatReportCenter == null)
            {
                return;
            }
            // PlatformType is static, so every instance of the plugin and report center branches
            // on the same platform.
            switch (TCReportCenter.PlatformType)
            {
                case DataProviderType.Office365:
                    if (args.SourceDataObject is TCChat msChat)
                    {
                        chatReportCenter.SaveChatMapping(msChat.Id);
                        logger.Info($"Update chat mapping for {msChat}.");
                    }
                    break;
                case DataProviderType.Slack:
                    if (args.SourceDataObject is SCChat scChat)
                    {
                        chatReportCenter.SaveChatMapping(scChat.Id);
                        logger.Info($"Update chat mapping for {scChat}.");
                    }
                    break;
                case DataProviderType.GoogleChat:
                    if (args.SourceDataObject is GCSpace gcChat)
                    {
                        chatReportCenter.SaveChatMapping(gcChat.Id);
                        logger.Info($"Update chat mapping for {gcChat}.");
                    }
                    break;
                default:
                    // Any platform other than these three throws here, even when the source object
                    // is not a chat.
                    throw new Exception("Unkown Type.");
            }
        }

        public override void AfterRead(DataPluginContext pluginContext)
        {
            RecordReport(pluginContext);
        }

        public override void AfterWrite(DataPluginContext pluginContext)
        {
            // Reporting must come first: for Slack message writes, RecordMergeMseeage sets each
            // reply's Message.Id to the root message's UniqueId, and RecordSlackMessageMapping
            // then uses that id as the reply's DestId.
            RecordReport(pluginContext);
            // The as-cast yields null for any other context type, and RecordMapping reads its
            // OriginalDataObject without a null check, so write contexts are expected to be
            // TCPluginContext.
            RecordMapping(pluginContext as TCPluginContext);
        }

        public override void AfterDelete(DataPluginContext pluginContext)
        {
            RecordReport(pluginContext);
        }

        private void OnThrottlingErrorOccurred(DataService dataService, ThrottlingErrorEventArgs args)
        {
            // Passes the service's requested wait time and the role of the throttled service (for
            // example source or destination) to the shared report center.
            ReportCenter.Instance.SetThrotting(args.WaitTime, dataService.DataRole);
        }

        private void OnErrorOccurred(DataService dataService, ExceptionEventArgs args)
        {
            // Only TCExceptionEventArgs carry the container, level and operation response used
            // below, so any other error args are ignored.
            if (!(args is TCExceptionEventArgs))
            {
                return;
            }
            TCExceptionEventArgs ex = args as TCExceptionEventArgs;
            logger.Error($"Producer OnErrorOccurred [{((TCObjectLevel)ex.Container.DataType)}] [{ex.Container.Name}] [{ex.Exception}]");
            // Level 800 takes the job-failure path logged below. Every other level only adds a
            // failed-item report and lets the job continue.
            if (ex.DataLevel == 800)
            {
                // Holding TCService.lockObj makes the job status, the TopLevelFailed flag and the
                // stop file change together, relative to other code that locks the same object.
                lock (TCService.lockObj)
                {
                    ErrorCodeCenter errorCode = ex.GetOperationResponse().Error;
                    ReportCenter.Instance.SetJobStatus(RalmeNo.Migration.Common.JobStatus.Failed, errorCode.CommentKey, errorCode.CommentArgs);
                    logger.Debug("Top level failed, mark job as failed");
                    TCService.TopLevelFailed = true;
                    // The stop file is written after the status and flag, so by the time it
                    // appears the job is already marked failed.
                    DTEPath.CreateStopFile();
                }
            }
            else
            {
                ReportCenter.Instance.RecordFailedReport(ex.GetOperationResponse());
            }
        }

        /// <summary>
        /// Records mappings only for write results. Every item with two non-empty ids goes into
        /// TCMappingCache. Conversations and rooms also go into the job-wide ReportCenter mapping,
        /// and known object levels then get a typed mapping row.
        /// </summary>
        private void RecordMapping(TCPluginContext pluginContext)
        {
            if (!(pluginContext.OriginalDataObject is OperationResponse))
            {
                return;
            }
            var result = pluginContext.OriginalDataObject as OperationResponse;
            var copiedData = result.GetData() as DataObject;

            // Failed results are skipped except for HtmlChat, which is mapped even after a
            // failure. For example, a failed Message write returns here, but a failed HtmlChat
            // write continues. Null data falls through to the error log below.
            if ((copiedData != null && copiedData.DataType != (int)TCObjectLevel.HtmlChat)
                && (result == null || result.Result == OperationResult.Failed))
            {
                return;
            }
            if (copiedData == null || copiedData.OriginalObject == null)
            {
                logger.Error("Record mapping logic error, data object is null");
                return;
            }
            var cache = pluginContext.TCService.Cache;
            // Both ids must be non-empty: a source that was never written, or a destination
            // without an id, gives a log line and no mapping.
            if (copiedData?.OriginalObject?.Id.IsNullOrEmpty() == true ||
                copiedData?.Id.IsNullOrEmpty() == true)
            {
                logger.Warn("Skip Record mapping src" + copiedData?.OriginalObject?.Name + " ,dest" + copiedData?.Name);
                return;
            }

            if (copiedData.OriginalObject.DataType == (int)TCObjectLevel.Conversation || copiedData.OriginalObject.DataType == (int)TCObjectLevel.Room)
            {
                // The update lambda returns the new destination id, so a repeated source id
                // replaces its old mapping. For example, if "A" maps to "X" and is written again
                // as "Y", it then maps to "Y".
                ReportCenter.SrcToDstIdMapping.AddOrUpdate(copiedData.OriginalObject.Id, copiedData.Id, (key, oldValue) => oldValue = copiedData.Id);
            }
            // This cache mapping is stored for every level, including levels that the switch below
            // ignores.
            TCMappingCache.Instance.SrcToDstIdMapping.AddOrUpdate(copiedData.OriginalObject.Id, copiedData.Id, (key, oldValue) => oldValue = copiedData.Id);
            try
            {
                // Conversation, Room and Chat all share ProcessChat. Levels not listed here get
                // only the id mappings above.
                switch ((TCObjectLevel)copiedData.OriginalObject.DataType)
                {

                    case TCObjectLevel.ChatUser:
                        ProcessChatUser(copiedData);
                        break;
                    case TCObjectLevel.Message:
                        ProcessMessage(copiedData);
                        break;
                    case TCObjectLevel.SlackMessage:
                        ProcessSlackMessage(copiedData);
                        break;

                    case TCObjectLevel.Conversation:
                        ProcessChat(copiedData);
                        break;
                    case TCObjectLevel.Room:
                        ProcessChat(copiedData);
                        break;
                    case TCObjectLevel.Chat:
                        ProcessChat(copiedData);
                        break;
                    case TCObjectLevel.HtmlChat:
                        ProcessHtmlChat(copiedData);
                        break;

                    case TCObjectLevel.ChatFile:
                        ProcessChatFile(copiedData);
                        break;
                    case TCObjectLevel.ChatTab:
                        ProcessChatTab(copiedData);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed  to record mapping:{copiedData.Name}, Detail:{e}");
            }
        }

        /// <summary>
        /// Adds one chat mapping row and caches the destination chat under the source id. The
        /// source type decides the time format: Slack gives a round-trip string, Teams gives tick
        /// counts and Google Chat leaves it empty. Only Teams sources also register a Parent-level
        /// replace mapping.
        /// </summary>
        private static object ProcessChat(DataObject dataObject)
        {
            TCChat destChat = dataObject.ParseObject<TCChat>();
            TCReportCenter chatReportCenter = destChat.TCService.ReportCenter.ParseObject<TCReportCenter>();
            if (dataObject.OriginalObject is SCChat)
            {
                var sourceMessage = dataObject.OriginalObject.ParseObject<SCChat>();
                chatReportCenter.AddMapping(new ChatMappingEntity
                {
                    SrcId = sourceMessage.Id,
                    DestId = destChat.Id,
                    DestChatCreateTime = destChat.Chat.CreatedDateTime?.DateTime.Ticks.ToString(),
                    SrcChatCreateTime = sourceMessage.Chat.CreatedTime.ToString("o")
                });
                // Both the add and update factories return destChat, so the most recent
                // destination chat for a source id wins.
                TCMappingCache.Instance.DstChatMapping.AddOrUpdate(sourceMessage.Id, a => destChat, (a, o) => destChat);
            }
            else if (dataObject.OriginalObject is TCChat)
            {
                var sourceMessage = dataObject.OriginalObject.ParseObject<TCChat>();
                chatReportCenter.AddMapping(new ChatMappingEntity
                {
                    SrcId = sourceMessage.Id,
                    DestId = destChat.Id,
                    DestChatCreateTime = destChat.Chat.CreatedDateTime?.DateTime.Ticks.ToString(),
                    SrcChatCreateTime = sourceMessage.Chat.CreatedDateTime?.DateTime.Ticks.ToString()
                });

                TCMappingCache.Instance.DstChatMapping.AddOrUpdate(sourceMessage.Id, a => destChat, (a, o) => destChat);
                // Only Teams-to-Teams chats register this replacement of source chat ids with
                // destination chat ids.
                ReplaceManager.Instance.AddReplaceMapping(sourceMessage.Id, destChat.Id, ReplaceLevel.Parent);
            }
            else if (dataObject.OriginalObject is GCSpace)
            {
                var sourceMessage = dataObject.OriginalObject.ParseObject<GCSpace>();
                chatReportCenter.AddMapping(new ChatMappingEntity
                {
                    SrcId = sourceMessage.Id,
                    DestId = destChat.Id,
                    DestChatCreateTime = destChat.Chat.CreatedDateTime?.DateTime.Ticks.ToString(),
                    SrcChatCreateTime = ""
                });
                TCMappingCache.Instance.DstChatMapping.AddOrUpdate(sourceMessage.Id, a => destChat, (a, o) => destChat);
            }
            else
            {
                throw new Exception($"Unkown Type:{dataObject.OriginalObject}");
            }
            return true;
        }

        /// <summary>
        /// Each merged message is mapped against its own original source. The loop leaves
        /// mergedMessage.OriginalObject pointing at the last merged message's original.
        /// </summary>
        private object ProcessMessage(DataObject dataObject)
        {
            TCMessage mergedMessage = dataObject.ParseObject<TCMessage>();
            TCReportCenter chatReportCenter = mergedMessage.TCService.ReportCenter.ParseObject<TCReportCenter>();
            if (mergedMessage.MergedMessages != null)
            {
                // After this loop, the merged message's OriginalObject is the last merged
                // message's original. For merged messages m1, m2 and m3, it ends as m3's original.
                mergedMessage.MergedMessages?.ForEach(m => mergedMessage.OriginalObject = m.OriginalObject);
                RecordMessageMapping(mergedMessage.MergedMessages, chatReportCenter);
            }
            else
            {
                RecordMessageMapping(new List<TCMessage> { mergedMessage }, chatReportCenter);
            }
            
            return true;
        }

        /// <summary>
        /// Maps Slack messages and their thread replies. Because RecordReport has already rewritten
        /// each reply's Message.Id to the root's UniqueId, the reply rows point at the root's
        /// destination message.
        /// </summary>
        private object ProcessSlackMessage(DataObject dataObject)
        {
            TCMessage mergedMessage = dataObject.ParseObject<TCMessage>();
            SCMessage sourceMessage = dataObject.OriginalObject.ParseObject<SCMessage>();
            TCReportCenter chatReportCenter = mergedMessage.TCService.ReportCenter.ParseObject<TCReportCenter>();
            if (mergedMessage.MergedMessages != null)
            {
                var replyMessage = new List<TCMessage>();
                // Each merged message's own replies are gathered, as RecordMergeMseeage reports
                // them.
                mergedMessage.MergedMessages?.ForEach(m =>
                {
                    mergedMessage.OriginalObject = m.OriginalObject;
                    replyMessage.AddRange(m.RelyMessages);
                });
                // Root rows are added before reply rows, in the order of MergedMessages.
                RecordSlackMessageMapping(mergedMessage.MergedMessages, chatReportCenter);
                RecordSlackMessageMapping(replyMessage, chatReportCenter);
            }
            else
            {
                RecordSlackMessageMapping(new List<TCMessage> { mergedMessage }, chatReportCenter);
                // A null RelyMessages list is tolerated here, because RecordSlackMessageMapping
                // checks its input for null.
                RecordSlackMessageMapping(mergedMessage.RelyMessages, chatReportCenter);
            }
            return true;
        }

        /// <summary>
        /// Adds one HTML chat mapping row whose source type must match the platform. The source
        /// user id comes from each platform's service: the cache ChatUser for Teams and Slack, and
        /// SourceUser for Google Chat. A mismatch or unknown platform is logged, and the method
        /// still returns true.
        /// </summary>
        private object ProcessHtmlChat(DataObject dataObject)
        {
            TCHtmlChat message = dataObject.ParseObject<TCHtmlChat>();
            TCReportCenter chatReportCenter = message.TCService.ReportCenter.ParseObject<TCReportCenter>();
            switch (TCReportCenter.PlatformType)
            {
                case DataProviderType.Office365:
                    if (dataObject.OriginalObject is TCHtmlChat)
                    {
                        var sourceMessage = dataObject.OriginalObject.ParseObject<TCHtmlChat>();
                        chatReportCenter.AddMapping(new HtmlChatMappingEntity
                        {
                            SrcId = sourceMessage.Id,
                            DestId = message.Id,
                            HtmlTabId = message.HtmlChatTab?.Id,
                            SourceUserId = sourceMessage.TCService.Cache.ChatUser.Id,
                            DestUserId = message.TCService.Cache.ChatUser.Id
                        });
                    }
                    else
                    {
                        logger.Error("Failed to add html chat mapping information for tc." + message?.Id);
                    }
                    break;

                case DataProviderType.Slack:
                    if (dataObject.OriginalObject is SCHtmlChat)
                    {
                        var sourceMessage = dataObject.OriginalObject.ParseObject<SCHtmlChat>();
                        chatReportCenter.AddMapping(new HtmlChatMappingEntity
                        {
                            SrcId = sourceMessage.Id,
                            DestId = message.Id,
                            HtmlTabId = message.HtmlChatTab?.Id,
                            SourceUserId = sourceMessage.SCService.Cache.ChatUser.Id,
                            DestUserId = message.TCService.Cache.ChatUser.Id
                        });
                    }
                    else
                    {
                        logger.Error("Failed to add html chat mapping information for sc." + message?.Id);
                    }
                    break;

                case DataProviderType.GoogleChat:
                    if (dataObject.OriginalObject is GCHtmlChat)
                    {
                        var sourceMessage = dataObject.OriginalObject.ParseObject<GCHtmlChat>();
                        chatReportCenter.AddMapping(new HtmlChatMappingEntity
                        {
                            SrcId = sourceMessage.Id,
                            DestId = message.Id,
                            HtmlTabId = message.HtmlChatTab?.Id,
                            SourceUserId = sourceMessage.GCService.SourceUser.Id,
                            DestUserId = message.TCService.Cache.ChatUser.Id
                        });
                    }
                    else
                    {
                        logger.Error("Failed to add html chat mapping information for gc." + message?.Id);
                    }
                    break;

                default:
                    logger.Warn($"Migration mode is uncorrect.{TCReportCenter.PlatformType}");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Maps chat files for Slack and Google Chat sources only. Under Office365 the default
        /// branch logs a warning and adds no row. The destination file is also cached under the
        /// source file id.
        /// </summary>
        private static object ProcessChatFile(DataObject dataObject)
        {
            TCChatFile destChatFile = dataObject.ParseObject<TCChatFile>();
            TCReportCenter chatReportCenter = destChatFile.TCService.ReportCenter.ParseObject<TCReportCenter>();
            switch (TCReportCenter.PlatformType)
            {
                case DataProviderType.Slack:
                    if (dataObject.OriginalObject is SCChatFile)
                    {
                        var sourceFile = dataObject.OriginalObject.ParseObject<SCChatFile>();
                        chatReportCenter.AddMapping(new ChatFileMappingEntity
                        {
                            SrcId = sourceFile.Id,
                            SrcName = sourceFile.Name,
                            SrcUrl = sourceFile.FullPath,
                            DestId = destChatFile.Id,
                            DestName = destChatFile.Name,
                            DestUrl = destChatFile.FullPath,
                            SrcCreatedTime = sourceFile.SlackFile.CreatedTime.ToString("o"),
                            SrcUpdateTime = sourceFile.SlackFile.Updated.IsNullOrEmpty() ? sourceFile.SlackFile.CreatedTime.ToString("o") : Util.SlackOfflineAPI.Utils.ToDateTime(sourceFile.SlackFile.Updated).GetValueOrDefault().ToString("o") ?? DateTime.UtcNow.ToString("o"),
                            SrcSecurityHash = sourceFile.SecurityHashString,
                            Status = (int)dataObject.Status
                        });
                        TCMappingCache.Instance.DstChatFileMapping.AddOrUpdate(sourceFile.Id, a => destChatFile, (a, o) => destChatFile);
                    }
                    else
                    {
                        logger.Error("Failed to add chat file mapping information for sc." + dataObject.OriginalObject?.Id);
                    }
                    break;

                case DataProviderType.GoogleChat:
                    if (dataObject.OriginalObject is GCChatFile sourceChatFile)
                    {
                        chatReportCenter.AddMapping(new ChatFileMappingEntity
                        {
                            SrcId = sourceChatFile.Id,
                            SrcName = sourceChatFile.Name,
                            SrcUrl = sourceChatFile.FullPath,
                            DestId = destChatFile.Id,
                            DestName = destChatFile.Name,
                            DestUrl = destChatFile.FullPath,
                            SrcCreatedTime = sourceChatFile.Created == null ? DateTime.UtcNow.ToString("o") : sourceChatFile.Created.Value.UtcDateTime.ToString("o"),
                            SrcUpdateTime = sourceChatFile.Modified == null ? DateTime.UtcNow.ToString("o") : sourceChatFile.Modified.Value.UtcDateTime.ToString("o"),
                            SrcSecurityHash = sourceChatFile.SecurityHashString,
                            Status = (int)dataObject.Status
                        });
                        TCMappingCache.Instance.DstChatFileMapping.AddOrUpdate(sourceChatFile.Id, a => destChatFile, (a, o) => destChatFile);
                    }
                    else
                    {
                        logger.Error("Failed to add chat file mapping information for gc." + dataObject.OriginalObject?.Id);
                    }
                    break;

                default:
                    logger.Warn($"Migration mode is uncorrect.{TCReportCenter.PlatformType}");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Only Teams-to-Teams tabs are mapped; tabs from any other source add no row. The source
        /// key joins the parent chat id and the tab id with no separator, so "chat1" and "tab2"
        /// give "chat1tab2".
        /// </summary>
        private static object ProcessChatTab(DataObject dataObject)
        {
            TCChatTab destTab = dataObject.ParseObject<TCChatTab>();
            TCReportCenter chatReportCenter = destTab.TCService.ReportCenter.ParseObject<TCReportCenter>();
            if (dataObject.OriginalObject is TCChatTab)
            {
                var sourceTab = dataObject.OriginalObject.ParseObject<TCChatTab>();
                chatReportCenter.AddMapping(new ChatTabMappingEntity
                {
                    SrcUniqueId = sourceTab.ParentUniqueId + sourceTab.Id,
                    SrcChatId = sourceTab.ParentUniqueId,
                    SrcId = sourceTab.Id,
                    DestId = destTab.UniqueId
                });
            }
            return true;
        }

        /// <summary>
        /// The chat user is the job's top level: its source and destination ids join the job-wide
        /// mapping.
        /// </summary>
        private static object ProcessChatUser(DataObject dataObject)
        {
            // DestinationTopLevelId is shared state, so the last chat user written sets its value.
            ReportCenter.DestinationTopLevelId = dataObject.Id;
            // Like the other mappings, a repeated source id is overwritten with the newer
            // destination id.
            ReportCenter.SrcToDstIdMapping.AddOrUpdate(dataObject.OriginalObject.Id, dataObject.Id, (key, oldValue) => oldValue = dataObject.Id);
            return true;
        }

        /// <summary>
        /// One message mapping row per posted Teams or Google Chat message, with the source times
        /// in round-trip format so that they sort as strings.
        /// </summary>
        private static void RecordMessageMapping(IEnumerable<TCMessage> messages, TCReportCenter chatReportCenter)
        {
            messages?.ForEach(message =>
            {
                // Google Chat has separate post and edit times only, so the modified and
                // last-edited fields both take ChatLastEditTime.
                if (message.OriginalObject is GCMessage googleMessage)
                {
                    chatReportCenter.AddMapping(new ChatMessageMappingEntity
                    {
                        SrcId = googleMessage.Id,
                        SrcChatId = googleMessage.Space.Id,
                        DestId = message.Id,
                        DestChatId = message.Chat?.Id,
                        SrcCreatedDateTime = googleMessage.ChatLastPostTime.ToString("o"),
                        SrcModifiedDateTime = googleMessage.ChatLastEditTime.ToString("o"),
                        SrcLastEditedDateTime = googleMessage.ChatLastEditTime.ToString("o"),
                        DstCreateDateTime = message.Message?.CreatedDateTime,
                        DstModifiedDateTime = message.Message?.LastModifiedDateTime
                    });
                    return;
                }
                // Any source that is neither Google Chat nor Teams is logged and gets no row.
                if (!(message.OriginalObject is TCMessage sourceMessage))
                {
                    logger.Warn($"Skip message mapping, the source of {message?.Id} is not a Teams message.");
                    return;
                }
                // Only the Teams creation time is formatted here. The modified and edited values
                // are copied exactly as the source message holds them.
                chatReportCenter.AddMapping(new ChatMessageMappingEntity
                {
                    SrcId = sourceMessage.Id,
                    SrcChatId = sourceMessage.Chat?.Id,
                    DestId = message.Id,
                    DestChatId = message.Chat?.Id,
                    SrcCreatedDateTime = sourceMessage.Message.CreateTime.ToString("o"),
                    SrcModifiedDateTime = sourceMessage.Message.LastModifiedDateTime,
                    SrcLastEditedDateTime = sourceMessage.Message.LastEditedDateTime,
                    DstCreateDateTime = message.Message?.CreatedDateTime,
                    DstModifiedDateTime = message.Message?.LastModifiedDateTime
                });
            });
        }

        /// <summary>
        /// One message mapping row per Slack message, keyed by its timestamp. A reply folded into
        /// its root message maps to the root's destination message.
        /// </summary>
        private static void RecordSlackMessageMapping(IEnumerable<TCMessage> messages, TCReportCenter chatReportCenter)
        {
            messages?.ForEach(message =>
            {
                if (!(message.OriginalObject is SCMessage sourceMessage))
                {
                    logger.Warn($"Skip message mapping, the source of {message?.Id} is not a Slack message.");
                    return;
                }
                // A message that was never edited leaves both the modified and the last-edited
                // fields null.
                var editedTime = sourceMessage.Message.Editor == null ? null : sourceMessage.Message.Editor.EditedTime.ToString("o");
                chatReportCenter.AddMapping(new ChatMessageMappingEntity
                {
                    SrcId = sourceMessage.Message.Timestamp,
                    SrcChatId = sourceMessage.Chat?.Id,
                    DestId = message.Message?.Id ?? message.Id,
                    DestChatId = message.Chat?.Id,
                    SrcCreatedDateTime = sourceMessage.Message.Time.ToString("o"),
                    SrcModifiedDateTime = editedTime,
                    SrcLastEditedDateTime = editedTime,
                    DstCreateDateTime = message.Message?.CreatedDateTime,
                    DstModifiedDateTime = message.Message?.LastModifiedDateTime
                });
            });
        }

        /// <summary>
        /// Only OperationResponse results are reported. A container marked not to record has its
        /// sync detail deleted instead. An item marked not to record is skipped, messages are
        /// expanded per merged source and reply, and everything else gets a single report.
        /// </summary>
        public virtual void RecordReport(DataPluginContext pluginContext)
        {
            OperationResponse opResult = pluginContext.OriginalDataObject as OperationResponse;
            if (opResult == null)
            {
                return;
            }

            DataObject dataObject = opResult.GetData() as DataObject;
            if (dataObject == null)
            {
                logger.Error("Record report logic error, data object is null.");
                return;
            }

            // A container with RecordIn off is not reported, and its source's sync detail is
            // removed so that no stale entry remains.
            if (dataObject is TCContainer holder && !holder.RecordIn)
            {
                if (dataObject.OriginalObject != null)
                {
                    TCReportCenter.DeleteSyncDetail(dataObject.OriginalObject.Id);
                }
                logger.Info("Record report skipped.");
                return;
            }

            if (dataObject is TCItem item)
            {
                if (item.RecordIn)
                {
                    if (dataObject.DataType == (int)TCObjectLevel.Message)
                    {
                        RecordMergeMseeage(dataObject, opResult);
                    }
                    else
                    {
                        Record(dataObject, opResult);
                    }
                }
                else
                {
                    logger.Debug("Record report skipped.");
                }
            }
            else
            {
                Record(dataObject, opResult);
            }
        }

        /// <summary>
        /// Each merged source gives one report of the merged message, followed by one report per
        /// reply carrying the same outcome. For example, 3 merged sources with 2 replies each give
        /// 3 message reports and 6 reply reports.
        /// </summary>
        private static void RecordMergeMseeage(DataObject dataObject, OperationResponse result)
        {
            TCMessage mergedMessage = dataObject as TCMessage;
            if (mergedMessage != null && mergedMessage.MergedMessages != null)
            {
                mergedMessage.MergedMessages?.ForEach(m =>
                {
                    // dataObject and mergedMessage are the same object, so each report sees the
                    // current merged source as its OriginalObject.
                    dataObject.OriginalObject = m.OriginalObject;
                    Record(mergedMessage, result);
                    m.RelyMessages?.ForEach(reply =>
                    {
                        // Pointing the reply at the root's UniqueId means both its report and its
                        // later Slack mapping refer to the root's destination message.
                        reply.Message.Id = mergedMessage?.UniqueId;
                        // The reply gets its own response that copies the outcome fields, so a
                        // failed or warning root is reported the same way for every reply.
                        OperationResponse replyResult = new OperationResponse<DataItem>(reply)
                        {
                            Result = result.Result,
                            Error = result.Error,
                            ErrorCode = result.ErrorCode,
                            Message = result.Message,
                            MessageKey = result.MessageKey,
                            MessageArgs = result.MessageArgs
                        };
                        Record(reply, replyResult);
                    });
                });
            }
            else
            {
                Record(dataObject, result);
                mergedMessage.RelyMessages?.ForEach(reply =>
                {
                    reply.Message.Id = mergedMessage?.UniqueId;
                    OperationResponse replyResult = new OperationResponse<DataItem>(reply)
                    {
                        Result = result.Result,
                        Error = result.Error,
                        ErrorCode = result.ErrorCode,
                        Message = result.Message,
                        MessageKey = result.MessageKey,
                        MessageArgs = result.MessageArgs
                    };
                    Record(reply, replyResult);
                });
            }
        }

        /// <summary>
        /// The checks run in priority order. A failed result is reported as a failure even when the
        /// action is Skip, and a skipped object whose result is a warning is reported as skipped.
        /// Anything else is a success.
        /// </summary>
        private static void Record(DataObject dataObject, OperationResponse result)
        {
            if (result.Result == OperationResult.Failed)
            {
                ReportCenter.Instance.RecordFailedReport(result);
            }
            else if (dataObject.ActionType == ActionType.Skip)
            {
                ReportCenter.Instance.RecordSkipReport(dataObject.OriginalObject, dataObject, Resources.TC_ObjectSkipped, "TC_ObjectSkipped");
            }
            else if (result.Result == OperationResult.Warning)
            {
                ReportCenter.Instance.RecordWarningReport(result);
            }
            else
            {
                ReportCenter.Instance.RecordSucceedReport(result);
            }
        }
    }
}
