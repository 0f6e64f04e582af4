/*
 * Turns a batch of source chat-space messages into destination chat messages that are ready to
 * post. Map first filters messages by post and edit time against a migration cutoff. It then
 * converts each remaining message through one GoogleMessageToConversation converter and the
 * subclass's abstract Generate methods, orders the results by thread post time, and can merge
 * neighbours into size-capped batches. Each converted body is reworked along the way: unreferenced
 * attachments are dropped, link-only attachments become anchors, replies are appended, and
 * oversized bodies have their images turned into links or are uploaded as a file. The constructor
 * resolves the destination chat synchronously, and Map resets the cutoff field on every call.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.Wrapper.Common;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Util.ChatUtil;
using Util.Graph;
#endregion

namespace Data.Processor.TeamChat.GoogleChat
{
    public abstract partial class GCBaseMapper : IMapper
    {
        /// <summary>
        /// One logger shared by every mapper instance, named after the declaring type.
        /// </summary>
        protected static readonly AveLogger logger = new(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Substitutions that GetPersonalPartUrl applies to a lower-cased principal name. No
        /// replacement value contains a key, so the order of the replacements does not change the
        /// result.
        /// </summary>
        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new()
        {
            {"'", "%27"},
            {"@", "_"},
            {".", "_"}
        };

        /// <summary>
        /// Cutoff time for the current Map call. Map loads it from the descriptor, and
        /// GetNeedPostMessages raises it to the chat's last post time when that is later.
        /// </summary>
        private DateTime migrateConversationTime;
        protected readonly Data.Wrapper.TeamChat.TCService tcService;
        protected readonly Wrapper.GoogleChat.GCSpace srcChat;
        /// <summary>
        /// May be null when no mapping exists; Map checks for this before any code here
        /// dereferences it.
        /// </summary>
        protected readonly Wrapper.TeamChat.TCChat dstChat;

        public GCBaseMapper(Data.Wrapper.TeamChat.TCService service, Wrapper.GoogleChat.GCSpace srcSpace)
        {
            tcService = service;
            srcChat = srcSpace;
            // Blocks until the mapping lookup finishes. A missing mapping is only logged, and
            // construction continues with a null destination, for which Map returns nothing.
            var dstChat = service.Cache.GetMappedChatAsync(srcChat.Id).Result;
            if (dstChat == null)
            {
                logger.Error("Failed to get destination chat source ID:" + srcChat.Id);
            }

            // Called on the BaseConverter type itself, not on an instance, with the source service
            // and the destination service.
            BaseConverter.SetServices(srcChat.GCService, service);

            this.dstChat = dstChat;
        }

        /// <summary>
        /// Evaluates to null when the descriptor is not a TCServiceDescriptor, because it uses an
        /// `as` cast.
        /// </summary>
        protected TCServiceDescriptor tcServiceDescriptor =>
            tcService.ServiceDescriptor as TCServiceDescriptor;

        /// <summary>
        /// Subclass hooks. ConvertMessages calls GenerateGraphMessage, and VerifyRootMessage calls
        /// GenerateRootMessage. The two reply variants are not called from this type.
        /// </summary>
        public abstract RootMessage GenerateRootMessage(Data.Wrapper.TeamChat.ConversationItem conversation);
        public abstract RootMessage  GenerateReplyRootMessage(ConversationItem replyMessage);
        public abstract  GraphMessage GenerateGraphMessage(Data.Wrapper.TeamChat.ConversationItem conversation);
        public abstract  GraphMessage GenerateReplyGraphMessage(ConversationItem replyMessage);

        public virtual async Task<IEnumerable<DataItem>> Map(IEnumerable<DataItem> dataItems)
        {
            migrateConversationTime = tcService.TCServiceDescriptor.MigrateConversationTime;
            logger.Info($"{srcChat}, Message Count:{dataItems.Count()}, before filter:{migrateConversationTime:o}.");
            // Items that are not GCMessage are silently dropped before filtering.
            var messages = GetNeedPostMessages(dataItems.OfType<GCMessage>().ToList());
            logger.Info($"[Convert message], chat name:{srcChat.Name}, Message Count:{messages.Count}");
            // When nothing passes the time filter, or the space has no destination chat, nothing
            // is converted and an empty result is returned.
            if(messages.Count==0 || dstChat == null)
            {
                return Enumerable.Empty<TCMessage>();
            }
            // MapMessages is lazy. The OrderBy inside OrderNeededPostedMessages has to read the
            // whole sequence before it can yield, so every message is converted, and any large
            // body uploaded, before ToListAsync completes.
            var result = OrderNeededPostedMessages(MapMessages(messages));
            var msgs = await result.ToListAsync();
            logger.Info($"[Convert message], need send message count after convert:{msgs.Count}");

            // Merging only happens when the descriptor flag is set; otherwise the ordered list is
            // returned as is.
            return tcService.TCServiceDescriptor.IsMergeMessages ? MergeMessages(msgs).ToList() : msgs;
        }

        /// <summary>
        /// Keeps a message if it was posted after the cutoff or edited after editTime. Example:
        /// descriptor cutoff 10:00, chat last post 11:00 and chat last edit 12:00 give a cutoff of
        /// 11:00 and an editTime of 12:00. A message posted at 11:30 is kept, one posted at 09:00
        /// but edited at 12:30 is kept, and one posted at 10:30 and edited at 11:00 is logged and
        /// skipped.
        /// </summary>
        private List<GCMessage> GetNeedPostMessages(List<GCMessage> messages)
        {
            List<GCMessage> temps = new();
            logger.Info("The chat last post time is:{0},last edit time:{2},conversation time is:{1}.", srcChat.ChatLastPostTime, migrateConversationTime, srcChat.ChatLastEditTime.ToUniversalTime());
            //need use the latest chat last post time
            migrateConversationTime = srcChat.ChatLastPostTime.ToUniversalTime() > migrateConversationTime ? srcChat.ChatLastPostTime.ToUniversalTime() : migrateConversationTime;
            // editTime is never earlier than the raised cutoff, so an edit only counts when it is
            // newer than both the chat's last edit and the cutoff.
            DateTime editTime = srcChat.ChatLastEditTime.ToUniversalTime() > migrateConversationTime ? srcChat.ChatLastEditTime.ToUniversalTime() : migrateConversationTime;
            foreach (var item in messages)
            {
                migrateConversationTime = srcChat.ChatLastPostTime.ToUniversalTime() > migrateConversationTime ? srcChat.ChatLastPostTime.ToUniversalTime() : migrateConversationTime;
                if (item.ChatLastPostTime.ToUniversalTime() > migrateConversationTime)
                {
                    temps.Add(item);
                }
                else if(item.ChatLastEditTime.ToUniversalTime()>editTime)
                {
                    temps.Add(item);
                }
                else
                {
                    logger.Warn("Can not add message id:{0},post time:{1}.",item.UniqueId,item.ChatLastPostTime.ToUniversalTime());
                }
            }

            return temps.ToList();
        }

        /// <summary>
        /// Lazily yields one message for each batch. A batch with one member passes through
        /// unchanged, and a larger batch is replaced by a single combined message.
        /// </summary>
        private IEnumerable<TCMessage> MergeMessages(IEnumerable<TCMessage> messages)
        {
            CheckBreakMergeState(messages);
            // The threshold from the descriptor is multiplied by 1024 to get bytes, so a value of
            // 28 caps a batch at 28672. Two messages can share a batch only when CanMerge allows
            // it.
            var batchResult = messages.BatchGroup((long)(tcService.TCServiceDescriptor.MergeMessageThresHold * 1024),
                (a, b) => a.CanMerge(b));
            foreach (var batchMessages in batchResult)
            {
                var messageCount = batchMessages.Count();
                if (messageCount == 1)
                {
                    yield return batchMessages.First();
                    continue;
                }
                var firstMessage = batchMessages.First();
                var rootMessage = CombineRootMessage(batchMessages);
                // The combined message takes its Message, Chat, Name and thread times from the
                // first member. FullPath can use dstChat here because Map only reaches merging
                // when dstChat is not null.
                var tcMessage = new TCMessage(firstMessage.Message, tcService, firstMessage.Chat)
                {
                    RootMessage = rootMessage,
                    MessageSize = rootMessage.GetSize(),
                    FullSize =  Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(rootMessage)),
                    MergedMessages = batchMessages,
                    Name = firstMessage.Name,
                    FullPath = dstChat.FullPath + @"\" + firstMessage.Name,
                    ActionType = ActionType.Add,
                    CurrentThreadLastedModifiedTime = firstMessage.CurrentThreadLastedModifiedTime,// this is not assured.
                    CurrentThreadPostTime = firstMessage.CurrentThreadPostTime // this is not assured.
                };
                // Replacement objects are gathered from every member so that later replacement
                // passes cover the whole merged body.
                foreach (var message in batchMessages)
                {
                    tcMessage.NeedReplacedObjects.AddRange(message.NeedReplacedObjects);
                }
                
                logger.Debug($"Merged message count:{tcMessage.MergedMessages.Count()}");
                yield return tcMessage;
            }
        }
        
        private void CheckBreakMergeState(IEnumerable<TCMessage> messages)
        {
            for (int i = 0; i < messages.Count(); i++)
            {
                var current = messages.ElementAt(i);
                var next = messages.ElementAtOrDefault(i + 1);
            }
            
        }


        /// <summary>
        /// Concatenates the member bodies, each wrapped in a div and followed by a br. It collects
        /// attachments, mentions and hosted contents in member order, and keeps the highest
        /// importance. Example: members with normal, urgent and high importance give urgent.
        /// Subject is always null.
        /// </summary>
        private RootMessage CombineRootMessage(IEnumerable<TCMessage> mergedMessages)
        {
            StringBuilder bodyBuilder = new StringBuilder();
            List<GraphMessageAttachment> attachments = new List<GraphMessageAttachment>();
            List<GraphMention> mentions = new List<GraphMention>();
            int mentionIndex = 0;
            List<GraphHostedContent> graphHostedContents = new List<GraphHostedContent>();
            string importance = "normal";
            foreach (var mergedMessage in mergedMessages)
            {
                var rootMessage = mergedMessage.RootMessage;
                var messageContent = rootMessage.Body.Content;

                if (rootMessage.Attachments != null)
                {
                    attachments.AddRange(rootMessage.Attachments);
                }

                if (rootMessage.Mentions != null)
                {
                    int index = 0;
                    Dictionary<string, string> mentionPlaceHolderMap = new Dictionary<string, string>();
                    foreach (var mention in rootMessage.Mentions)
                    {
                        mentions.Add(mention);
                        mentionIndex++;
                        index++;
                    }
                    foreach (var item in mentionPlaceHolderMap.Reverse())
                    {
                        messageContent = messageContent.Replace(item.Key, item.Value);
                    }
                }
                bodyBuilder.Append(messageContent.AppendHtmlDiv()+"<br>");

                if (rootMessage.HostedContents != null)
                {
                    graphHostedContents.AddRange(rootMessage.HostedContents);
                }   

                // Importance starts at normal, which has rank 1. A member with an unknown or null
                // importance ranks 0 and so never replaces it.
                if (ImportantLevel(importance) < ImportantLevel(rootMessage.Importance))
                {
                    importance = rootMessage.Importance;
                }
            }
            var result = new RootMessage()
            {
                Body = new MessageBody()
                {
                    ContentType = "html",
                    Content = bodyBuilder.ToString().AppendHtmlDiv()
                },
                Subject = null, 
                Mentions = mentions,
                Attachments = attachments,
                HostedContents = graphHostedContents,
                Importance = importance
            };
            return result;
        }

        /// <summary>
        /// Maps normal, high and urgent to 1, 2 and 3. Any other value, including null, maps to 0.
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
        /// Sorts on the string CurrentThreadPostTime with the default string comparer. The result
        /// is chronological only when those strings are in a sortable format. Subclasses may
        /// override the order.
        /// </summary>
        public virtual IAsyncEnumerable<TCMessage> OrderNeededPostedMessages(
            IAsyncEnumerable<TCMessage> messages)
        {
            var result = messages.OrderBy(m => m.CurrentThreadPostTime);
            return result;
        }

        /// <summary>
        /// Uses one converter for all messages in the call and converts them one after another.
        /// Null results, meaning missing or deleted topics, are skipped. Dereferencing dstChat here
        /// depends on the null check in Map.
        /// </summary>
        public async IAsyncEnumerable<TCMessage> MapMessages(IEnumerable<GCMessage> messages)
        {
            var activityConvertorForMigration = new GoogleMessageToConversation(this.srcChat, this.dstChat.TCService);
            foreach (GCMessage message in  messages)
            {
                var tcMessage = await ConvertMessages(message, activityConvertorForMigration);

                if (tcMessage != null)
                    yield return tcMessage;
            }
        }

        /// <summary>
        /// Builds the graph message and the root message for one source message, fills in size,
        /// name, path and thread metadata, then uploads the body if it is still too large. The
        /// topic is disposed when the using block ends, after its replaced objects and ids have
        /// been copied into new lists.
        /// </summary>
        private async Task<TCMessage> ConvertMessages(GCMessage chatMessage, GoogleMessageToConversation converter)
        {

            try
            {
                ConversationItem topic;
                // The second argument is true only when the message quotes another message.
                topic = converter.Convert(chatMessage, chatMessage.QuotedMessageId.IsNotNullOrEmpty());
                using (topic)
                {
                    if (topic == null || topic.IsDeleted)
                    {
                        return null;
                    }

                    var message = this.GenerateGraphMessage(topic);
                    // This guid-based FullPath is only a placeholder; it is overwritten once the
                    // name is known below.
                    var tcMessage = new TCMessage(message, this.tcService, dstChat)
                    {
                        FullPath = this.dstChat.FullPath + @"\" + Guid.NewGuid().ToString()
                    };
                    // Writes the converted size back onto the source message object.
                    chatMessage.Size = topic.Size;
                    var rootMessage = this.VerifyRootMessage(topic, chatMessage, converter);

                    //remove all create schema since api wont' recognize it
                    rootMessage.CreatedDateTime = null;
                    rootMessage.From = null;
                    tcMessage.RootMessage = rootMessage;
                    // The graph message and the root message now share the same attachment list
                    // instance.
                    tcMessage.Message.Attachments = rootMessage.Attachments;
                    tcMessage.MessageSize = rootMessage.GetSize();
                    // FullSize is the UTF-8 byte count of the serialized JSON, while MessageSize
                    // comes from GetSize.
                    tcMessage.FullSize =  Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(rootMessage));
                    tcMessage.Name = chatMessage.Name;
                    tcMessage.FullPath = this.dstChat.FullPath + @"\" + tcMessage.Name;
                    tcMessage.ActionType = ActionType.Add;
                    tcMessage.CurrentThreadLastedModifiedTime = message.CreateTime;// this is not assured.
                    tcMessage.OriginalObject = chatMessage;
                    tcMessage.NeedReplacedObjects = new(topic.ReplacedObjects);
                    tcMessage.ReplaceIds = new List<string>(topic.ReplaceIds);
                    tcMessage.CurrentThreadPostTime = topic.IsDeleted ? "" : topic.PostedTime;// this cause incorrect order
                    // large message will be saved as html to sharepoint, and then replace the content
                    if (tcMessage.ActionType == ActionType.Add)
                        await this.UploadLargeMessageToSP(rootMessage);
                    return tcMessage;
                }
            }
            catch (Exception e)
            {
                // Logs the message id and rethrows, so one failed conversion ends the enumeration
                // in MapMessages and fails Map.
                logger.Error($"Convert message:{chatMessage.Id}, failed.Reason:{e}.");
                throw;
            }
        }


        /// <summary>
        /// A message still bigger than 4 MiB after its images became links goes as an HTML file
        /// into the chat user's archived chat files folder, and its body becomes a link to that
        /// file.
        /// </summary>
        private async Task UploadLargeMessageToSP(RootMessage message)
        {
            // The threshold is 1024 * 4096 = 4,194,304 bytes. This check runs after
            // VerifyMessageSizeAfterShrink has already turned images into links.
            if (message.GetSize() > 1024 * 4096)
            {
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(message.Body.Content)))
                {
                    // The file name comes from a hash of the body, so identical bodies get the
                    // same file name in the package's relative folder.
                    var file = await SPService.UploadFileStream(tcService.Cache.UserSite, stream, tcService.Cache.PackageData.ReturnRelativeUrl(), message.Body.Content.StringHash().ToString("N") + ".html");
                    var fileUrl = tcService.Cache.UserSite.Url + "/" + file.Url;
                    logger.Info($"Current message after convert size is bigger than 4 MB, uploaded as {fileUrl}.");
                    // The whole body is replaced by a link, with the file URL used for both
                    // placeholders of the format.
                    message.Body.Content = string.Format(SCConstant.FileLinkFormat, fileUrl, fileUrl);
                }
            }
        }

        /// <summary>
        /// Makes sure the mention and attachment lists are not null, reworks the attachment markup,
        /// appends replies and shrinks oversized content. If anything fails after the root message
        /// exists, its hosted contents are dropped and the partly processed message is still
        /// returned. If GenerateRootMessage itself fails, the exception propagates.
        /// </summary>
        private RootMessage VerifyRootMessage(ConversationItem topic, GCMessage originalMessage
            , GoogleMessageToConversation converter)
        {
            RootMessage rootMessage = null;
            try
            {
                rootMessage = this.GenerateRootMessage(topic);
                if (rootMessage.Mentions == null)
                {
                    rootMessage.Mentions = new List<GraphMention>();
                }

                HtmlDocument doc = new HtmlDocument();

                doc.LoadHtml(rootMessage.Body.Content);
                if (rootMessage.Attachments == null)
                {
                    rootMessage.Attachments = new List<GraphMessageAttachment>();
                }
                else
                {
                    // Attachments whose id does not occur anywhere in the body, compared
                    // case-insensitively, are removed.
                    rootMessage.Attachments.RemoveAll(a => !rootMessage.Body.Content.ContainsIgnoreCase(a.Id));
                }

                //verify unmapped attachments
                List<string> unMappedAttachment = new List<string>();
                foreach (var item in rootMessage.Attachments)
                {
                    // An attachment whose content URL equals its thumbnail URL, and which is not
                    // the reply marker, has its empty attachment tag replaced by an anchor. Its id
                    // is recorded so it can be removed from the list afterwards. The document is
                    // reloaded after each replacement so that later replacements see the updated
                    // HTML.
                    if (item.ContentUrl.IsNotNullOrEmpty() && string.Equals(item.ContentUrl, item.ThumbnaiUrl)
                                                           && !string.Equals(item.Name, replyMark,
                                                               StringComparison.OrdinalIgnoreCase))//replymark to filter the reply link
                    {
                        unMappedAttachment.Add(item.Id);
                        doc.LoadHtml(doc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{item.Id}\"></attachment>",
                            $"<div><a href=\"{item.ContentUrl}\" title=\"{item.ContentUrl}\" target=\"_blank\" rel=\"noreferrer noopener\" tabindex=\"-1\">{item.Name}</a></div>"));
                        
                    }
                    // The thumbnail URL is cleared on every attachment that remains, whether or
                    // not it was converted.
                    item.ThumbnaiUrl = null;
                }

                rootMessage.Body.Content = doc.DocumentNode.OuterHtml;

                // Replies are appended after the attachment rewrite, so attachment tags inside
                // reply HTML are not converted.
                rootMessage.Body.Content = rootMessage.Body.Content + AddReply(topic);

                rootMessage.Attachments.RemoveAll(a => unMappedAttachment.Contains(a.Id));

                VerifyMessageSizeAfterShrink(rootMessage);
            }
            catch (Exception e)
            {
                var content = rootMessage == null ? "" : rootMessage.Body.Content;
                logger.Warn($"VerifyRootMessage,Exception:{e},message:{content}");

                if (rootMessage != null)
                {
                    rootMessage.HostedContents = null;
                }
                else
                {
                    throw e;
                }
            }

            return rootMessage;
        }

        /// <summary>
        /// Returns an empty string when there are no replies. Otherwise it returns one padded div
        /// containing each reply's HTML in order.
        /// </summary>
        private string AddReply(ConversationItem topic)
        {
            StringBuilder builder = new StringBuilder();
            if (topic.Replies.Count > 0)
            {
                logger.Info(
                    $"Add the reply body into root message.count:{topic.Replies.Count}.Root message:{topic.Id}.");
                builder.Append("<div  style=\"padding:0 12px;\">");
                foreach (var reply in topic.Replies)
                {
                    builder.Append(reply.ToHtmlStringForSlack(true));
                }

                builder.Append("</div>");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Acts only when the serialized JSON exceeds 4 MiB and hosted contents exist. Each img tag
        /// that contains a hosted content's temporary id is replaced by a link to that content's
        /// SPUrl, and the content is removed from the list. Example: a 5 MB message with two inline
        /// images ends up with two links and no hosted contents. Images with no matching content
        /// stay inline.
        /// </summary>
        private void VerifyMessageSizeAfterShrink(RootMessage rootMessage)
        {
            //Before everything, verify the HTML body size, after verify, the size will drop

            var jsonObj = JsonConvert.SerializeObject(rootMessage);
            var messageSize = Encoding.UTF8.GetBytes(jsonObj).Length;
            if (messageSize > 4 * 1024 * 1024 && rootMessage.HostedContents != null)
            {

                logger.Debug($"Current message's size is bigger than 4MB, will convert it into links, size: {messageSize}, hostedContentCount:{rootMessage.HostedContents.Count}");
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(rootMessage.Body.Content);

                var nodes = doc.DocumentNode.SelectNodes("//img");

                Dictionary<string, string> replaceMapping = new Dictionary<string, string>();

                if (nodes != null && nodes.Count > 0)
                {
                    foreach (var tempImgNode in nodes)
                    {
                        if (rootMessage.HostedContents.Any(sub => tempImgNode.OuterHtml.Contains(sub.TemporaryId)))
                        {
                            // When several hosted contents match, the first one is used, and only
                            // that one is removed.
                            var temp = rootMessage.HostedContents.First(sub => tempImgNode.OuterHtml.Contains(sub.TemporaryId));
                            replaceMapping[tempImgNode.OuterHtml] = string.Format(SCConstant.FileLinkFormat, temp.SPUrl, temp.SPUrl);
                            rootMessage.HostedContents.Remove(temp);
                        }
                    }
                }

                // Replacements use plain string matching on each image's outer HTML, so every
                // identical img tag in the body is replaced at once.
                replaceMapping.ForEachChat(sub =>
                {
                    rootMessage.Body.Content = rootMessage.Body.Content.Replace(sub.Key, sub.Value);
                });
            }
        }

        /// <summary>
        /// Builds a role assignment record for the uploaded file inside the user site. Item
        /// inheritance is broken and the record applied only when at least one assignment was
        /// added; otherwise nothing changes.
        /// </summary>
        private void AddRoleAssignmentForChatMember(IAveFile file)
        {
            string relativeUrl = this.tcService.Cache.PackageData.ReturnRelativeUrl();
            AveMSPFile msFile = new(Data.Wrapper.TeamChat.AzureConfiguration.MSPFolder, file.ParentFolder.ServerRelativeUrl, false);
            msFile.GetCurrentDocument(new AveItemFieldCollectionInfo { ServerRelativeUrl = file.ServerRelativeUrl });
            AzureRoleAssignmentInfo val = new()
            {
                ScopeId = Guid.NewGuid(),
                ObjectId = msFile.ID.ToString("D"),
                ObjectType =AzureObjectType.File,
                Assignments = new(),
                RoleDefWebId = tcService.Cache.UserSite.ID.ToString("D"),
                RoleDefWebUrl = tcService.Cache.UserSite.ServerRelativeUrl,
                ObjectUrl = file.ServerRelativeUrl
            };
            IAveRole aveRole = file.Web.RoleDefinitions.GetByType(AveRoleType.Contributor);
            foreach (ChatMember item in srcChat.Members)
            {
            }
            if (val.Assignments.Count > 0)
            {
                msFile.SPFile.Item.BreakRoleInheritance(false);
                AveMObjectSecurity aveMObjectSecurity = AveMObjectSecurity.CreateInstance(msFile.AveSPItem);
                aveMObjectSecurity.Restore(val, new SecurityRestoreOption
                {
                    CopyRoleAssignments = false,
                    OverWriteItemPermission = false,
                    OverWritePermission = false
                });
                var result = aveMObjectSecurity.SecurityStatus;
            }
        }


        private static string GetPersonalPartUrl(string userPrincipalName)
        {
            var replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(a =>
            {
                replaceUser = replaceUser.Replace(a.Key, a.Value);
            });
            return replaceUser;
        }
        /// <summary>
        /// Attachment name that VerifyRootMessage compares case-insensitively, so that attachments
        /// with this name are never turned into anchors.
        /// </summary>
        private readonly string replyMark = "6836468c-0fcc-8d53-f096-67ed58ca41cb_GC";
    }
}
