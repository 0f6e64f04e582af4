/*
 * Picks the source chat messages to post, turns each into a destination message body, and can
 * merge neighbours into size-bounded groups. Map drives the flow: GetNeedPostMessages filters by
 * time, MapMessages converts in parallel through the subclass's GenerateRootMeesage,
 * OrderNeededPostedMessages sorts, and MergeMessages combines. MapMessages reads
 * migrateConversationTime, which Map sets and GetNeedPostMessages raises, so calling MapMessages
 * alone leaves that field at its default. Bodies over 4 MiB first have hosted images turned into
 * links, then are uploaded whole as an HTML file. When no destination chat is found at
 * construction, Map returns nothing.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.Wrapper.Common;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Util.ChatUtil;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public abstract partial class BaseMapper : IMapper
    {
        #region Block2

        /// <summary>
        /// Subclasses build the destination body from a converted conversation; MapMessages calls
        /// it once for each message whose conversion is neither null nor deleted.
        /// </summary>
        public abstract RootMessage GenerateRootMeesage(ConversationItem conversation);

        /// <summary>
        /// Subclasses build the destination body for a reply message from its converted
        /// conversation.
        /// </summary>
        public abstract RootMessage GenerateReplyRootMeesage(ConversationItem replyMessage);

        #endregion

        protected readonly TCService tcService;

        /// <summary>
        /// Its members, last post time and last edit time drive both the time filter and the
        /// merge-break check.
        /// </summary>
        protected readonly TCChat srcChat;

        /// <summary>
        /// Resolved once from the cache by source chat id; may stay null, and then Map returns an
        /// empty result.
        /// </summary>
        protected readonly TCChat dstChat;

        /// <summary>
        /// An "as" cast, so this is null when the service holds a descriptor of another type;
        /// UploadLargeMessageToSP reads the OneDrive flag through it.
        /// </summary>
        protected TCServiceDescriptor tcServiceDescriptor
        {
            get
            {
                return this.tcService.ServiceDescriptor as TCServiceDescriptor;
            }
        }

        private string htmlFolderServerRelativeUrl;

        /// <summary>
        /// Cut-off time: Map loads it from the descriptor, GetNeedPostMessages raises it to the
        /// chat's last post time, and MapMessages compares creation times against it.
        /// </summary>
        private DateTime migrateConversationTime;

        /// <summary>
        /// Guards allMessages, which the parallel conversion in MapMessages fills.
        /// </summary>
        private readonly object obj = new object();

        protected static readonly AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Blocks on the cache lookup; a missing mapped chat is only logged, so construction still
        /// succeeds with a null dstChat.
        /// </summary>
        public BaseMapper(TCService service, TCChat tcChat)
        {
            this.tcService = service;
            this.srcChat = tcChat;
            this.dstChat = service.Cache.GetMappedChatAsync(srcChat.Id).Result;
            if (this.dstChat == null)
            {
                logger.Error("Failed to get destination chat source ID:" + srcChat.Id);
            }
        }

        public virtual async Task<IEnumerable<DataItem>> Map(IEnumerable<DataItem> dataItems)
        {
            this.migrateConversationTime = this.tcService.TCServiceDescriptor.MigrateConversationTime;
            logger.Info($"{this.srcChat}, Message Count:{dataItems.Count()}, before filter:{this.migrateConversationTime.ToString("o")}.");
            // Only TCMessage items are kept; other DataItem types in the input are dropped here.
            var needPostMessages = this.GetNeedPostMessages(dataItems.OfType<TCMessage>().ToList());
            logger.Info($"[Convert message], chat name:{this.srcChat.Name}, Message Count:{needPostMessages.Count}");
            // Filtering still runs and is logged before the null destination check, so an unmapped
            // chat still reports how many messages would have been sent.
            if (!needPostMessages.Any() || this.dstChat == null)
            {
                return Enumerable.Empty<TCMessage>();
            }

            var allAfterConvertMessages = MapMessages(needPostMessages);
            var orderedMessages = OrderNeededPostedMessages(allAfterConvertMessages);
            logger.Info($"[Convert message], need send message count after convert:{allAfterConvertMessages.Count}");

            // ToList forces the lazy merge iterator, so each combined message is built once rather
            // than on every enumeration.
            return tcService.TCServiceDescriptor.IsMergeMessages ? MergeMessages(orderedMessages).ToList() : orderedMessages;
        }

        /// <summary>
        /// Example: cut-off 10:00, chat last post 11:00, last edit 12:00 give a post threshold of
        /// 11:00 and an edit threshold of 12:00. A message created at 11:30 is kept; one created at
        /// 09:00 and edited at 12:30 is kept; one created at 09:00 and edited at 11:45 is logged
        /// and dropped.
        /// </summary>
        private List<TCMessage> GetNeedPostMessages(List<TCMessage> messages)
        {
            var needPostMessage = new List<TCMessage>();
            logger.Info("The chat last post time is:{0},last edit time:{2},conversation time is:{1}.", this.srcChat.ChatLastPostTime, this.migrateConversationTime, this.srcChat.ChatLastEditTime.ToUniversalTime());
            // Raises the cut-off to the chat's last post time, so messages at or before that time
            // pass only through the edit check.
            this.migrateConversationTime = this.srcChat.ChatLastPostTime.ToUniversalTime() > this.migrateConversationTime ? this.srcChat.ChatLastPostTime.ToUniversalTime() : this.migrateConversationTime;
            // The edit threshold is never below the post threshold.
            var lastEditMigrateConversationTime = this.srcChat.ChatLastEditTime.ToUniversalTime() > this.migrateConversationTime ? this.srcChat.ChatLastEditTime.ToUniversalTime() : this.migrateConversationTime;
            foreach (var m in messages)
            {
                if (m.Message.CreatedDateTime.ToUniversalTime() > this.migrateConversationTime)
                {
                    needPostMessage.Add(m);
                }
                else if (m.Message.LastEditedDateTime != null)
                {
                    // Times equal to a threshold fail, because both comparisons are strict.
                    if (m.Message.LastEditedDateTime.ToUniversalTime() > lastEditMigrateConversationTime)
                    {
                        needPostMessage.Add(m);
                    }
                    else
                    {
                        logger.Warn("Can not add message id:{0},edit time:{1}.", m.Message.Id, m.Message.LastEditedDateTime.ToUniversalTime());
                    }
                }
                else
                {
                    logger.Warn("Can not add message id:{0},post time:{1}.", m.Message.Id, m.Message.CreatedDateTime.ToUniversalTime());
                }
            }

            return needPostMessage;
        }

        /// <summary>
        /// Groups are formed by BatchGroup with a limit of the descriptor threshold times 1024 (2.5
        /// gives 2560) and CanMerge as the fit test. A single-message group is yielded unchanged. A
        /// larger group becomes a new TCMessage whose body is combined, whose MergedMessages holds
        /// the originals, and whose name, path base and thread times come from the group's first
        /// message.
        /// </summary>
        private IEnumerable<TCMessage> MergeMessages(IEnumerable<TCMessage> messages)
        {
            Func<TCMessage, List<TCMessage>, bool> assignFunc = (a, b) => { return a.CanMerge(b); };
            // Runs before grouping, so every BreakMerge flag is already set when CanMerge is
            // called.
            CheckBreakMergeState(messages);
            foreach (var mergedMessages in messages.BatchGroup((long)(tcService.TCServiceDescriptor.MergeMessageThresHold * 1024), assignFunc))
            {
                if (mergedMessages.Count() == 1)
                {
                    yield return mergedMessages.First();
                }
                else
                {
                    var first = mergedMessages.First();
                    var combinedMessage = CombineRootMessage(mergedMessages);
                    var combinedTCMessage = new TCMessage(first.Message, tcService, first.Chat)
                    {
                        RootMessage = combinedMessage,
                        MessageSize = combinedMessage.GetSize(),
                        FullSize = Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(combinedMessage)),
                        MergedMessages = mergedMessages,
                        Name = first.Name,
                        FullPath = dstChat.FullPath + "\\" + first.Name,
                        ActionType = ActionType.POST,
                        CurrentThreadLastedModifiedTime = first.CurrentThreadLastedModifiedTime,
                        CurrentThreadPostTime = first.CurrentThreadPostTime,
                    };

                    logger.Debug($"Merged message count:{combinedTCMessage.MergedMessages.Count()}");

                    yield return combinedTCMessage;
                }
            }
        }

        /// <summary>
        /// Expects messages in post-time order, as Map supplies them. Example: a message at 10:00,
        /// the next at 10:30, and a member whose visible history starts at 10:15 make BreakMerge
        /// true. The last message is never evaluated and keeps whatever flag it had.
        /// </summary>
        private void CheckBreakMergeState(IEnumerable<TCMessage> messages)
        {
            for (int i = 0; i < messages.Count(); i++)
            {
                var message = messages.ElementAt(i);
                var nextMessage = messages.ElementAtOrDefault(i + 1);
                if (nextMessage != null)
                {
                    message.BreakMerge = srcChat.Members.Any(x => message.CurrentThreadPostTime.ToUniversalTime() < x.VisibleHistoryStartDateTime.ToUniversalTime() && x.VisibleHistoryStartDateTime.ToUniversalTime() < nextMessage.CurrentThreadPostTime.ToUniversalTime());
                    if (message.BreakMerge)
                    {
                        logger.Info($"[Convert message],Break merge{message}");
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates each body wrapped in a div and followed by &lt;br&gt;, gathers attachments
        /// and hosted contents, renumbers mentions into one sequence, and keeps the highest
        /// importance. Subject is left null.
        /// </summary>
        private RootMessage CombineRootMessage(IEnumerable<TCMessage> mergedMessages)
        {
            var content = new StringBuilder();
            var attachment = new List<GraphMessageAttachment>();
            var mention = new List<GraphMention>();
            var mentionStartId = 0;
            var host = new List<GraphHostedContent>();
            var importance = "normal";

            // The merged message may have the same mention object, input only new mentions
            foreach (var m in mergedMessages)
            {
                var rootMessage = m.RootMessage;
                var realContent = rootMessage.Body.Content;
                if (rootMessage.Attachments != null)
                {
                    attachment.AddRange(rootMessage.Attachments);
                }

                if (rootMessage.Mentions != null && rootMessage.Mentions.Count > 0)
                {
                    // The map is per message, so a repeated old id inside one message reuses its
                    // new id. Example: message A mentions 0 and 1, which stay 0 and 1; message B
                    // mentions 0 twice, and both become 2, with its <at id="0"> tags rewritten to
                    // 2. The source GraphMention objects are renumbered in place.
                    Dictionary<int, int> oldTempIdMapToNew = new Dictionary<int, int>();
                    foreach (var message in rootMessage.Mentions)
                    {
                        if (!oldTempIdMapToNew.ContainsKey(message.Id))
                        {
                            oldTempIdMapToNew.Add(message.Id, mentionStartId);
                            message.Id = mentionStartId++;
                        }
                        else
                        {
                            message.Id = oldTempIdMapToNew[message.Id];
                        }
                        mention.Add(message);
                    }
                    var modifiedHtml = new HtmlDocument();
                    modifiedHtml.LoadHtml(realContent);
                    // SelectNodes returns null when nothing matches, hence the empty fallback; a
                    // non-numeric id attribute makes int.Parse throw.
                    foreach (var item in modifiedHtml.DocumentNode.SelectNodes("//at") ?? Enumerable.Empty<HtmlNode>())
                    {
                        string attributeValue = item.GetAttributeValue("id", null);
                        int modifiedValue;
                        if (!string.IsNullOrEmpty(attributeValue) && oldTempIdMapToNew.TryGetValue(int.Parse(attributeValue), out modifiedValue))
                        {
                            item.SetAttributeValue("id", modifiedValue.ToString());
                        }
                    }
                    realContent = modifiedHtml.DocumentNode.OuterHtml;
                }
                content.Append(realContent.AppendHtmlDiv() + "<br>");

                if (rootMessage.HostedContents != null)
                {
                    host.AddRange(rootMessage.HostedContents);
                }

                // use a large impotance to replace small
                if (ImportantLevel(importance) < ImportantLevel(rootMessage.Importance))
                {
                    importance = rootMessage.Importance;
                }
            }

            var resultMessage = new RootMessage
            {
                Body = new MessageBody
                {
                    ContentType = "html",
                    Content = content.ToString().AppendHtmlDiv()
                },
                Subject = null, // Because there is always reply chain, subject will be deprecated
                Mentions = mention,
                Attachments = attachment,
                HostedContents = host,
                Importance = importance
            };
            return resultMessage;
        }

        /// <summary>
        /// Case-insensitive ranks: normal 1, high 2, urgent 3, anything else including null 0.
        /// </summary>
        private int ImportantLevel(string importance1)
        {
            if ("normal".EqualsIgnoreCaseChat(importance1))
            {
                return 1;
            }
            if ("high".EqualsIgnoreCaseChat(importance1))
            {
                return 2;
            }
            if ("urgent".EqualsIgnoreCaseChat(importance1))
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// OrderBy is a stable sort; subclasses may override the order.
        /// </summary>
        public virtual IEnumerable<TCMessage> OrderNeededPostedMessages(List<TCMessage> messages)
        {
            return messages.OrderBy(m => m.CurrentThreadPostTime);
        }

        /// <summary>
        /// Builds a source-to-destination user replacement map from the cached chat members, then
        /// converts every message in parallel. Null or deleted conversions are skipped, and
        /// unsupported ones are reported as failures; only the rest are returned, in no fixed
        /// order.
        /// </summary>
        public List<TCMessage> MapMessages(IEnumerable<TCMessage> messages)
        {
            var converter = new GraphMessageToConversation(this.srcChat, this.dstChat.TCService, this.dstChat.Id);

            var replaceMapping = new Dictionary<string, string>();
            // When the chat's members are not cached, replaceMapping stays empty and messages are
            // converted without user replacements.
            if (this.dstChat.TCService.ChatMembersCache.TryGetValue(this.srcChat.UniqueId, out List<DataItem> members))
            {
                foreach (var member in members)
                {
                    try
                    {
                        UserReplaceItem srcReplace = null;
                        // A missing source user leaves srcReplace null, and it is passed on as
                        // null.
                        var srcUser = this.srcChat.TCService.Cache.GetSingleUserAsync(member.Id).GetAwaiter().GetResult().ParseObject<User>();
                        if (srcUser != null)
                        {
                            srcReplace = new UserReplaceItem(srcUser, this.srcChat.TCService);
                        }
                        var targetUser = TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(member.Id);
                        // Only members with a mapped target user add replacement pairs.
                        if (targetUser.Result != OperationResult.NotMapped && targetUser.DataObject != null)
                        {
                            UserReplaceItem dstReplace = null;
                            dstReplace = new UserReplaceItem(targetUser.DataObject, this.dstChat.TCService);
                            foreach (var kvp in Data.Wrapper.Teams.TMSingleBase<ReplaceManager>.Instance.GetReplaceMapping(srcReplace, dstReplace))
                            {
                                // Add throws on a key already present; the catch then logs it,
                                // keeping the pairs added before it and skipping the rest for that
                                // member.
                                replaceMapping.Add(kvp.Key, kvp.Value);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Warn($"An error occurred while getting user mapping for user:{member.DisplayName},Detail:{ex}");
                    }
                }
            }

            var allMessages = new List<TCMessage>();
            // The lambda does its work synchronously, and allMessages is shared between the
            // parallel calls, hence the lock below.
            messages.ParallelExecute(async chatMesasge =>
            {
                var convertedTcMessage = new TCMessage(chatMesasge.Message, tcService, dstChat);
                convertedTcMessage.Message.ChatId = this.dstChat.Id;
                using (var conversation = converter.Convert(chatMesasge.Message, replaceMapping))
                {
                    if (conversation != null)
                    {
                        // The source size is recorded even when the conversion is deleted.
                        chatMesasge.Size = conversation.Size;
                    }
                    if (conversation == null || conversation.IsDeleted)
                    {
                        return;
                    }
                    var verifiedMessage = this.VerifyRootMessage(this.GenerateRootMeesage(conversation), conversation);
                    // These are cleared before the sizes below are measured, so they are not
                    // counted in MessageSize or FullSize.
                    verifiedMessage.CreatedDateTime = null;
                    verifiedMessage.From = null;
                    convertedTcMessage.RootMessage = verifiedMessage;
                    convertedTcMessage.MessageSize = verifiedMessage.GetSize();
                    // VerifyRootMessage may have set conversation.isUnspported when an oversized
                    // message could not be shrunk, and that flag is copied here.
                    convertedTcMessage.isUnspported = conversation.isUnspported;
                    convertedTcMessage.FullSize = Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(verifiedMessage));
                    convertedTcMessage.Name = chatMesasge.Name;
                    convertedTcMessage.FullPath = this.dstChat.FullPath + "\\" + convertedTcMessage.Name;
                    convertedTcMessage.ActionType = ActionType.POST;
                    convertedTcMessage.CurrentThreadLastedModifiedTime = DateTime.Parse(chatMesasge.Message.CurrentThreadLastedModifiedTime);
                    convertedTcMessage.OriginalObject = chatMesasge;
                    convertedTcMessage.ReplaceIds = new List<string>(conversation.ReplaceIds);
                    // A message created before the cut-off only passed the filter through an edit,
                    // so it takes the source last edited time; other messages take their original
                    // post time.
                    convertedTcMessage.CurrentThreadPostTime = conversation.IsDeleted ? "" : chatMesasge.Message.CreateTime < this.migrateConversationTime ? conversation.SrcLastEditedTime : conversation.PostedTime;
                    if (convertedTcMessage.ActionType == ActionType.POST && !convertedTcMessage.isUnspported)
                    {
                        // 大消息处理
                        convertedTcMessage.isUnspported =
                            UploadLargeMessageToSP(verifiedMessage, convertedTcMessage.CurrentThreadLastedModifiedTime).GetAwaiter().GetResult();
                    }
                }

                lock (obj)
                {
                    // Unsupported messages are recorded under TCUserMysiteNotFound and left out of
                    // the result.
                    if (convertedTcMessage.isUnspported)
                    {
                        ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(chatMesasge, TCErrorCode.TCUserMysiteNotFound));
                        return;
                    }
                    allMessages.Add(convertedTcMessage);
                }
                await Task.CompletedTask;
            }).GetAwaiter().GetResult();

            return allMessages;
        }

        /// <summary>
        /// Ensures Mentions and Attachments are non-null, drops attachments whose id is not in the
        /// body text, then shrinks. On any exception it logs, clears HostedContents and still
        /// returns the message.
        /// </summary>
        private RootMessage VerifyRootMessage(RootMessage rootMessage, ConversationItem orignalMessage)
        {
            try
            {
                if (rootMessage.Mentions == null)
                {
                    rootMessage.Mentions = new List<GraphMention>();
                }
                if (rootMessage.Attachments == null)
                {
                    rootMessage.Attachments = new List<GraphMessageAttachment>();
                }
                else
                {
                    rootMessage.Attachments.RemoveAll(a => !rootMessage.Body.Content.ContainsIgnoreCase(a.Id));
                }

                VerifyMessageSizeAfterShrink(rootMessage, orignalMessage, this.tcService);
            }
            catch (Exception ex)
            {
                logger.Warn("VerifyRootMessage,Exception:" + ex.ToString() + ",message:" + rootMessage.Body.Content);
                rootMessage.HostedContents = null;
            }
            return rootMessage;
        }

        /// <summary>
        /// Size is the UTF-8 byte length of the JSON; 4194304 is 4 MiB. It acts only when hosted
        /// contents exist. Without OneDrive it marks the conversation unsupported and leaves the
        /// body untouched.
        /// </summary>
        private void VerifyMessageSizeAfterShrink(RootMessage rootMessage, ConversationItem orignalMessage, TCService targetService)
        {
            var jsonMessage = JsonConvert.SerializeObject(rootMessage);
            var totalSize = System.Text.Encoding.UTF8.GetBytes(jsonMessage).Length;
            if (totalSize > 4194304 && rootMessage.HostedContents != null)
            {
                if (!targetService.TCServiceDescriptor.IsScopeUserHasOneDrive)
                {
                    logger.Warn("There is no onedrive ,will remove the message hostcontent.");
                    orignalMessage.isUnspported = true;
                    return;
                }
                logger.Debug($"Current message's size is bigger than 4MB, will convert it into links, size: {totalSize}, hostedContentCount:{rootMessage.HostedContents.Count}");

                var tmpConverter = new HostedContentConverter(targetService.Cache.UserSite, targetService.Cache.ChatUser.UserDrive);
                foreach (var item in rootMessage.HostedContents)
                {
                    // Only items not yet uploaded are sent; each gets the site URL plus "/" plus
                    // the file's relative URL.
                    if (string.IsNullOrEmpty(item.SPUrl))
                    {
                        logger.Debug("Current hosted," + item.TemporaryId + " isn't uploaded into sp yet, will upload it into sharepoint");
                        var fileSp = tmpConverter.Convert(item);
                        item.SPUrl = targetService.Cache.UserSite.Url + "/" + fileSp.Url;
                    }
                }

                var htmlConent = new HtmlDocument();
                htmlConent.LoadHtml(rootMessage.Body.Content);

                var imgNodes = htmlConent.DocumentNode.SelectNodes("//img");
                var replaceMapping = new Dictionary<string, string>();
                if (imgNodes != null && imgNodes.Count > 0)
                {
                    foreach (var tempImgNode in imgNodes)
                    {
                        // For each img whose HTML contains a hosted content's temporary id, the
                        // first match is replaced by a link (FileLinkFormat with the URL twice)
                        // and removed from HostedContents, so it is not sent inline.
                        if (rootMessage.HostedContents.Any(sub => tempImgNode.OuterHtml.Contains(sub.TemporaryId)))
                        {
                            var hosed = rootMessage.HostedContents.First(sub => tempImgNode.OuterHtml.Contains(sub.TemporaryId));
                            replaceMapping[tempImgNode.OuterHtml] = string.Format(TCConstant.FileLinkFormat, hosed.SPUrl, hosed.SPUrl);
                            rootMessage.HostedContents.Remove(hosed);
                        }
                    }
                }

                // Replacement runs on the raw body string, so every occurrence of an identical img
                // tag is replaced.
                replaceMapping.ForEachChat(sub =>
                {
                    rootMessage.Body.Content = rootMessage.Body.Content.Replace(sub.Key, sub.Value);
                });
            }
        }

        /// <summary>
        /// A message still bigger than 4 MiB after its images became links goes as an HTML file
        /// into the chat user's archived chat files folder, and its body becomes a link to that
        /// file. Returns true when the chat user has no OneDrive to hold it, so that it is reported
        /// as unsupported.
        /// </summary>
        private async Task<bool> UploadLargeMessageToSP(RootMessage message, DateTime threadLastModifiedTime)
        {
            // 1024 * 4096 is the same 4 MiB limit used by the shrink step.
            if (message.GetSize() <= 1024 * 4096)
            {
                return false;
            }
            if (!this.tcServiceDescriptor.IsScopeUserHasOneDrive)
            {
                logger.Warn("Current message of thread modified at {0} is bigger than 4 MB after convert, and the chat user has no OneDrive.", threadLastModifiedTime);
                return true;
            }
            // The file is named by the body's StringHash in "N" format plus ".html", so identical
            // bodies get the same name. It is placed in the folder given by
            // PackageData.ReturnRelativeUrl.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(message.Body.Content)))
            {
                var file = await SPService.UploadFileStream(this.tcService.Cache.UserSite, stream, this.tcService.Cache.PackageData.ReturnRelativeUrl(), message.Body.Content.StringHash().ToString("N") + ".html");
                var fileUrl = this.tcService.Cache.UserSite.Url + "/" + file.Url;
                logger.Info("Current message of thread modified at {0} is bigger than 4 MB after convert, uploaded as {1}.", threadLastModifiedTime, fileUrl);
                message.Body.Content = string.Format(TCConstant.FileLinkFormat, fileUrl, fileUrl);
            }
            return false;
        }

        private static string GetPersonalPartUrl(string userPrincipalName)
        {
            var replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(a => { replaceUser = replaceUser.Replace(a.Key, a.Value); });
            return replaceUser;
        }

        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string>
        {
            {"'","%27"},
            {"@","_"},
            {".","_"},
        };
    }
}
