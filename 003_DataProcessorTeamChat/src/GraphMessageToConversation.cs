/*
 * Converts one Graph chat message into a ConversationTopic for the destination chat service,
 * rewriting its HTML body along the way. In Convert, HandleTabFrom sets the sender, the body is
 * HTML-encoded when it is plain text, and the result is parsed with HtmlAgilityPack. The emoji,
 * forward, image, attachment and mention handlers then each edit that same HtmlDocument in turn,
 * and the collected needReplace substitutions and URL mapping are applied to the serialised text.
 * ConvertForSlack first rebuilds a GraphMessage from a ConversationItem, runs a smaller set of
 * handlers and, for a root message, appends its replies. ConvertForSlackReplyHTML only resolves
 * the sender and copies the fields across. Inline images are fetched through
 * sourceService.InitializeProperties and become base64 hosted contents under temporary ids, which
 * ShrinkHostedContent thumbnails once their total size passes 2 MiB.
 */
using RalmeNo.Wrapper.Common;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using Data.Processor.TeamChat.Slack;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Util.ChatUtil;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public partial class GraphMessageToConversation
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is named after the declaring type, so its
        /// log lines carry this class's name.
        /// </summary>
        private static AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string>()
        {
            { "'", "%27" },
            { "@", "_" },
            { ".", "_" }
        };

        /// <summary>
        /// Lazily matches the text between "/personal/" and the next "/Documents". The lookbehind
        /// and lookahead leave both markers out of the match, so Regex.Replace swaps only that
        /// segment. In ".../personal/a_b_x_com/Documents/f.txt" the match is "a_b_x_com".
        /// </summary>
        private static readonly string pattern = "(?<=/personal/).+?(?=/Documents)";

        /// <summary>
        /// Destination service. It supplies the descriptor (time zone, date format, emoji format,
        /// attachment-as-link switch) and the cached chat user and service account whose ids stand
        /// in for senders that can't be mapped.
        /// </summary>
        private readonly TCService targetService;

        /// <summary>
        /// Source service, taken from whichever source chat the constructor receives. Every
        /// hosted-image and code-snippet download goes through its InitializeProperties, and the
        /// Slack paths cast it with ParseObject&lt;SCService&gt;.
        /// </summary>
        private DataService sourceService;

        /// <summary>
        /// Its Id is replaced by dstChatId everywhere in the body by HandleUrlsInMessage.
        /// ConvertForSlack reads it back as an SCChat for the reply hook.
        /// </summary>
        private readonly DataContainer srcChat;

        private readonly string dstChatId;

        /// <summary>
        /// Each Convert call overwrites this with the caller's mapping, so it holds the mapping
        /// from the most recent Convert. HandleAttachment, HandleUrlsInMessage and ReplaceUrls read
        /// this field. ConvertForSlack never assigns it.
        /// </summary>
        protected Dictionary<string, string> replaceMapping = new Dictionary<string, string>();

        /// <summary>
        /// The as-cast returns null when the destination's descriptor is of a different type.
        /// </summary>
        protected TCServiceDescriptor tcServiceDescriptor
        {
            get
            {
                return this.targetService.ServiceDescriptor as TCServiceDescriptor;
            }
        }

        /// <summary>
        /// Stores the chat's own service as the source. Unlike the SCChat and GCSpace overloads,
        /// this one doesn't call BaseConverter.SetServices.
        /// </summary>
        public GraphMessageToConversation(TCChat srcChat, TCService destTCService, string dstChatId)
        {
            this.sourceService = srcChat.TCService;
            this.targetService = destTCService;
            this.srcChat = srcChat;
            this.dstChatId = dstChatId;
        }

        /// <summary>
        /// Registers the source and target services with BaseConverter before storing the chat, so
        /// converters that rely on BaseConverter see this pair.
        /// </summary>
        public GraphMessageToConversation(SCChat srcChat, TCService destTCService, string dstChatId)
        {
            this.sourceService = srcChat.SCService;
            this.targetService = destTCService;
            BaseConverter.SetServices(this.sourceService, this.targetService);
            this.srcChat = srcChat;
            this.dstChatId = dstChatId;
        }

        /// <summary>
        /// Works like the SCChat overload, with the GCService of the space as the source service.
        /// </summary>
        public GraphMessageToConversation(GCSpace srcChat, TCService destTCService, string dstChatId)
        {
            this.sourceService = srcChat.GCService;
            this.targetService = destTCService;
            BaseConverter.SetServices(this.sourceService, this.targetService);
            this.srcChat = srcChat;
            this.dstChatId = dstChatId;
        }

        /// <summary>
        /// The base implementation ignores isReply and always builds a plain topic using the
        /// destination's time zone and date-time format. Because the method is virtual, an override
        /// can use the flag.
        /// </summary>
        public virtual ConversationTopic GenerateItem(bool isReply = false)
        {
            return new ConversationTopic(this.tcServiceDescriptor.TimeZone, this.tcServiceDescriptor.DateTimeFormat);
        }

        /// <summary>
        /// Returns a ConversationTopic typed as ConversationItem. The order of steps matters:
        /// several handlers leave placeholders in the tree, such as a bare attachment id or a
        /// mention's outer HTML. needReplace can only swap these for their final HTML after the
        /// document has been serialised. URL mapping runs last, so it also rewrites links that the
        /// substitutions inserted. Any exception is logged together with the whole serialised
        /// message and then rethrown.
        /// </summary>
        public virtual ConversationItem Convert(GraphMessage conversation, Dictionary<string, string> replaceMappings, bool isReply = false, bool isHtml = false)
        {
            ConversationTopic result;
            try
            {
                ConversationTopic conversationItem = this.GenerateItem(isReply);
                Dictionary<string, string> needReplace = new Dictionary<string, string>();
                // Stored in the field rather than passed along, because HandleAttachment and
                // HandleUrlsInMessage read this.replaceMapping.
                this.replaceMapping = replaceMappings;
                this.HandleTabFrom(conversation, conversationItem);
                // A deleted message keeps its ids and times but loses its body, and the empty body
                // marks it as deleted below.
                if (conversation.IsDeleted)
                {
                    conversation.Body.Content = "";
                }
                // True for a deleted message and also for any message whose body was empty to
                // begin with. Both cases end up with the fixed deleted-message text as the body.
                bool flag = string.IsNullOrEmpty(conversation.Body.Content);
                // Only this exact table style string gains border-collapse. Tables styled in any
                // other way are left as they are.
                string messageText = conversation.Body.Content.Replace("<table style=\"border-width:1px; border-style:solid; width:100%\">", "<table style=\"border-width:1px; border-style:solid; width:100%;border-collapse: collapse\">");
                // A plain-text body is entity-encoded, so characters such as "<" and "&" show as
                // text rather than being parsed as markup. The encoding is skipped when the body
                // holds an attachment tag, because HandleAttachment searches for that tag's
                // literal markup.
                if (conversation.Body.ContentType.Equals("text") && !conversation.Body.Content.Contains("<attachment id="))
                {
                    messageText = HttpUtility.HtmlEncode(messageText);
                }
                messageText = HtmlExtension.AppendHtmlDiv(messageText);
                HtmlDocument htmlDocument = new HtmlDocument();
                htmlDocument.LoadHtml(messageText);
                // Must see the document before the other handlers edit it. It returns true only
                // for a body that is a single paragraph holding exactly one emoji.
                bool isSingleEmoji = this.HandlerEmojiMessage(htmlDocument);
                this.HandleForwardMessage(htmlDocument);
                this.HandleImage(htmlDocument, conversationItem);
                this.HandleAttachment(conversation, htmlDocument, conversationItem, needReplace);
                this.HandleMentions(conversation, htmlDocument, conversationItem, needReplace);			
                this.ClearEmptySrcAttribute(htmlDocument);
                // needReplace keys are outer-HTML fragments and bare attachment ids, so they can
                // only be matched against the serialised text, never against the node tree.
                messageText = htmlDocument.DocumentNode.OuterHtml;
                // Each pair replaces every occurrence in the text. If a replacement value contains
                // a key that comes later, that later pair rewrites it again.
                needReplace.ForEachChat(delegate (KeyValuePair<string, string> a)
                {
                    messageText = messageText.Replace(a.Key, a.Value);
                });
                // Runs after the substitutions, so links inside inserted snippets and spans are
                // mapped as well, and any text equal to the source chat id becomes the destination
                // id.
                messageText = this.HandleUrlsInMessage(messageText);

                // The date-time fields are copied as given. The two tick strings come from
                // CreateTime and LastModifiedTime instead; for example, a time one second after
                // DateTime.MinValue gives "10000000".
                conversationItem.Id = conversation.Id;
                conversationItem.IsSingleEmoji = isSingleEmoji;
                conversationItem.PostedTime = conversation.CreatedDateTime;
                conversationItem.SrcLastEditedTime = conversation.LastEditedDateTime;
                conversationItem.SrcLastModifiedTime = conversation.LastModifiedDateTime;
                conversationItem.SrcDeletedTime = conversation.DeletedDateTime;
                conversationItem.Body = (flag ? "This message has been deleted." : messageText);
                conversationItem.IsDeleted = flag;
                // Edited means the source reported a last-edited time, whatever the modified time
                // says.
                conversationItem.IsEdited = conversation.LastEditedDateTime.IsNotNullOrEmpty();
                // A deleted message also loses its subject, so nothing of its text is carried
                // over.
                conversationItem.Subject = (conversation.IsDeleted ? "" : conversation.Subject);
                conversationItem.Important = conversation.Importance.ToString();
                // Important is the enum's name from ToString, not its number.
                conversationItem.PostTimeTicks = conversation.CreateTime.Ticks.ToString();
                conversationItem.ModifiedTime = conversation.LastEditedDateTime;
                conversationItem.ModifyTimeTicks = conversation.LastModifiedTime.Ticks.ToString();
                conversationItem.OriginalMessage = conversation.Body.Content;
                // Images are shrunk only when the caller isn't asking for HTML output. With isHtml
                // set, hosted contents keep their full size.
                if (isHtml == false)
                {
                    ShrinkHostedContent(conversationItem);
                }
                // Size already includes the raw image bytes added by HandleImage and
                // HandleAttachment. The message's own size is added on top of that.
                conversationItem.Size += conversation.GetSize();
                result = conversationItem;
            }
            catch (Exception ex)
            {
                logger.Error("Convert message failed,exception:" + ex.ToString() + " message:" + JsonConvert.SerializeObject(conversation), new object[0]);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Round-trips the ConversationItem through ConversationToGraphMessage so the Graph-shaped
        /// processing can run on it. Compared with Convert, it skips emoji, forward and mention
        /// handling and doesn't use replaceMapping or replace the chat id. It takes IsEdited and
        /// both tick strings from the input item, leaves Important empty and, for a root message,
        /// appends the HTML of its replies.
        /// </summary>
        public virtual ConversationItem ConvertForSlack(ConversationItem conversationItem, bool isReply = false, bool isHtml = false)
        {
            ConversationTopic result;
            try
            {
                ConversationToGraphMessage graphMessageConverter = new ConversationToGraphMessage();
                GraphMessage conversation = graphMessageConverter.Convert(conversationItem, false);
                // The topic is built before the reply hook, which fills it straight from the
                // original item and the source chat.
                ConversationTopic item = this.GenerateItem(isReply);

                // create the separately reply message explicitly for conversation of Slack migration
                if (isReply)
                {
                    ConstructHTMLReplySeparatelyBody(conversationItem, item, this.srcChat.ParseObject<SCChat>());
                }

                // Filled only by the code-snippet branch of HandleTabAttachmentForSlack. Unlike
                // Convert, this method never applies it to the text.
                Dictionary<string, string> needReplace = new Dictionary<string, string>();

                // Resolves the sender through the Slack user lookup instead of Graph user mapping.
                this.HandleTabFromForSlack(conversation, item);

                if (conversation.IsDeleted)
                {
                    conversation.Body.Content = "";
                }
                bool flag = string.IsNullOrEmpty(conversation.Body.Content);
                string messageText = conversation.Body.Content.Replace("<table style=\"border-width:1px; border-style:solid; width:100%\">", "<table style=\"border-width:1px; border-style:solid; width:100%;border-collapse: collapse\">");
                if (conversation.Body.ContentType.Equals("text") && !conversation.Body.Content.Contains("<attachment id="))
                {
                    messageText = HttpUtility.HtmlEncode(messageText);
                }
                messageText = HtmlExtension.AppendHtmlDiv(messageText);
                HtmlDocument htmlDocument = new HtmlDocument();
                htmlDocument.LoadHtml(messageText);

                // Images are replaced before attachments so that ClearEmptySrcAttribute then sees
                // the final src values.
                this.HandleTabImageForSlack(htmlDocument, item, conversationItem);
                this.HandleTabAttachmentForSlack(conversation, htmlDocument, item, needReplace);
                this.ClearEmptySrcAttribute(htmlDocument);
                messageText = htmlDocument.DocumentNode.OuterHtml;
                // Uses the ReplaceUrl overload without a mapping, so replaceMapping plays no part
                // here.
                messageText = this.HandleUrlsInMessageForSlack(messageText);
                // A root message carries its replies inline. They are appended after URL handling,
                // so their HTML isn't passed through ReplaceUrl in this method.
                if (!isReply)
                {
                    messageText += AddReply(conversationItem);
                }
                item.Id = conversation.Id;
                item.PostedTime = conversation.CreatedDateTime;
                item.SrcLastEditedTime = conversation.LastEditedDateTime;
                item.SrcLastModifiedTime = conversation.LastModifiedDateTime;
                item.SrcDeletedTime = conversation.DeletedDateTime;
                item.Body = (flag ? "This message has been deleted." : messageText);
                item.IsDeleted = flag;
                // Taken from the input item, because the GraphMessage rebuilt from it is only an
                // intermediate form.
                item.IsEdited = conversationItem.IsEdited; 
                item.Subject = (conversation.IsDeleted ? "" : conversation.Subject);
                item.Important = "";
                item.PostTimeTicks = conversationItem.PostTimeTicks;
                item.ModifiedTime = conversation.LastEditedDateTime;
                item.ModifyTimeTicks = conversationItem.ModifyTimeTicks;
                item.OriginalMessage = conversation.Body.Content;
                if (isHtml == false)
                {
                    ShrinkHostedContent(item);
                }
                item.Size += conversation.GetSize();
                result = item;
            }
            catch (Exception ex)
            {
                logger.Error("Convert message failed,exception:" + ex.ToString(), new object[0]);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Builds a topic whose body is the source HTML apart from the table-style fix: no parsing,
        /// no image, attachment or URL handling, and no hosted-content shrinking. The sender starts
        /// as the destination's cached chat user. It is replaced only when mapping succeeds for a
        /// user who isn't external, and a mapping exception is logged while the defaults are kept.
        /// </summary>
        public virtual ConversationItem ConvertForSlackReplyHTML(ConversationItem conversationItem)
        {
            ConversationTopic result;
            try
            {
                ConversationToGraphMessage graphMessageConverter = new ConversationToGraphMessage();
                GraphMessage conversation = graphMessageConverter.Convert(conversationItem, false);
                ConversationTopic item = this.GenerateItem(false);

                var from = conversation.From.UnNullObject;
                var sourceService = this.sourceService.ParseObject<SCService>();
                var userUtility = new SlackUserUtility(sourceService);
                // The mapping below is keyed on this looked-up user's UserId, not on the From id.
                var user = userUtility.GetUser(from.Id, "", false, "", "");

                // These defaults survive whenever mapping fails or the mapped user is external, so
                // such a reply is posted under the destination chat user.
                string chatUserDisplayName = this.targetService.Cache.ChatUser.DisplayName;
                string chatUserId = this.targetService.Cache.ChatUser.Id;
                try
                {
                    var mapResult = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(sourceService.SlackChatService, user.UserId, "");
                    // Any result other than Fail counts as a match here.
                    if(mapResult.Result != OperationResult.Fail)
                    {
                        // match user success, directory user display name and id
                        if (!mapResult.DataObject.IsExternalUser(TCUserMappingHandler.Instance))
                        {
                            chatUserDisplayName = mapResult.DataObject.GetViewDisplayName(TCUserMappingHandler.Instance);
                            chatUserId = mapResult.DataObject.Id;
                        }
                    }
                }
                catch(Exception ex)
                {
                    logger.Warn($"An error occurred while getting user mapping for user:{from.DisplayName},Detail:{ex}");
                }
                
                // Falls back to FormerUser only when the chosen display name is empty. The id is
                // kept either way.
                item.PostedBy = chatUserDisplayName.IsNullOrEmpty() ? TCConstant.FormerUser : chatUserDisplayName;
                item.PostedById = chatUserId;
                // Set to "aadUser" whichever user was chosen.
                item.PostByType = "aadUser";

                if (conversation.IsDeleted)
                {
                    conversation.Body.Content = "";
                }
                bool flag = string.IsNullOrEmpty(conversation.Body.Content);
                string messageText = conversation.Body.Content.Replace("<table style=\"border-width:1px; border-style:solid; width:100%\">", "<table style=\"border-width:1px; border-style:solid; width:100%;border-collapse: collapse\">");

                item.Id = conversation.Id;
                item.PostedTime = conversation.CreatedDateTime;
                item.SrcLastEditedTime = conversation.LastEditedDateTime;
                item.SrcLastModifiedTime = conversation.LastModifiedDateTime;
                item.SrcDeletedTime = conversation.DeletedDateTime;
                item.Body = (flag ? "This message has been deleted." : messageText);
                item.IsDeleted = flag;
                item.IsEdited = conversationItem.IsEdited;
                item.Subject = (conversation.IsDeleted ? "" : conversation.Subject);
                item.Important = "";
                item.PostTimeTicks = conversationItem.PostTimeTicks;
                item.ModifiedTime = conversation.LastEditedDateTime;
                item.ModifyTimeTicks = conversationItem.ModifyTimeTicks;
                item.OriginalMessage = conversation.Body.Content;
                item.Size += conversation.GetSize();
                result = item;
            }
            catch (Exception ex)
            {
                logger.Error("Convert message failed,exception:" + ex.ToString(), new object[0]);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Handles img tags whose src contains both "graph" and "hostedContents". It groups the
        /// nodes by src so that each distinct URL is fetched once, all in one batched
        /// InitializeProperties call. Every node in a group is pointed at its own
        /// "../hostedContents/&lt;id&gt;/$value" and gets its own hosted content, so two tags with
        /// the same src store the bytes twice. Images that don't pass the filter keep their
        /// original src.
        /// </summary>
        public virtual void HandleImage(HtmlDocument htmlDoc, ConversationTopic item)
        {
            HtmlNodeCollection nodeCollection = htmlDoc.DocumentNode.SelectNodes("//img");
            // A body with no img tag makes no request at all.
            if (nodeCollection == null || nodeCollection.Count == 0)
            {
                return;
            }
            // Each distinct src is added with a null value. After InitializeProperties returns,
            // each value is read back as that image's bytes.
            TCMessageQuery tCMessageQuery = new TCMessageQuery(15001);
            Dictionary<string, List<HtmlNode>> imgNodes = new Dictionary<string, List<HtmlNode>>();
            foreach (HtmlNode node in nodeCollection)
            {
                if (node.Attributes.Contains("src") && !string.IsNullOrEmpty(node.Attributes["src"].Value) && node.Attributes["src"].Value.Contains("graph") && node.Attributes["src"].Value.Contains("hostedContents"))
                {
                    // TryAdd keeps one key per src, so repeated images don't enlarge the request.
                    tCMessageQuery.Properties.TryAdd(node.Attributes["src"].Value, null);
                    if (imgNodes.ContainsKey(node.Attributes["src"].Value))
                    {
                        imgNodes[node.Attributes["src"].Value].Add(node);
                    }
                    else
                    {
                        imgNodes[node.Attributes["src"].Value] = new List<HtmlNode>();
                        imgNodes[node.Attributes["src"].Value].Add(node);
                    }
                }
            }

            if (imgNodes.Count > 0)
            {
                // Blocks on the async call. A single request covers every distinct URL.
                var response = this.sourceService.InitializeProperties(tCMessageQuery).GetAwaiter().GetResult();
                foreach (var img in imgNodes)
                {
                    // Each URL has its own try, so a failed image is logged and the remaining
                    // images are still replaced.
                    try
                    {
                        if (tCMessageQuery.Properties.ContainsKey(img.Key))
                        {
                            // A URL goes ahead when the whole batch succeeded or, if it didn't,
                            // when that URL's own value was filled anyway.
                            if (response.Result == OperationResult.Success || tCMessageQuery.Properties[img.Key] != null)
                            {
                                foreach (var imgNode in img.Value)
                                {
                                    // Lowercase GUID digits without hyphens. The same value names
                                    // the hosted content, which is what ties the rewritten src to
                                    // its bytes.
                                    string tempguid = Guid.NewGuid().ToString().ToLowerInvariant().Replace("-", "");
                                    string tempSrc = "../hostedContents/" + tempguid + "/$value";
                                    imgNode.SetAttributeValue("src", tempSrc);

                                    byte[] bytes = (byte[])tCMessageQuery.Properties[img.Key];
                                    string base64 = System.Convert.ToBase64String(bytes);
                                    // Both attributes must be present for a size to be written.
                                    // For example, width 300 and height 200 give
                                    // "vertical-align:bottom; width:300px; height:200px", which
                                    // overwrites any existing style.
                                    if (imgNode.Attributes.Contains("width") && imgNode.Attributes.Contains("height"))
                                    {
                                        imgNode.SetAttributeValue("style", "vertical-align:bottom; width:" + imgNode.Attributes["width"].Value + "px; height:" + imgNode.Attributes["height"].Value + "px");
                                    }

                                    // ContentType is always "image/png", whatever format the bytes
                                    // are in.
                                    GraphHostedContent hostedContent = new GraphHostedContent()
                                    {
                                        TemporaryId = tempguid,
                                        ContentBytes = base64,
                                        ContentType = "image/png",
                                    };
                                    // Counts the raw bytes, not the longer base64 text.
                                    item.Size += bytes.Length;
                                    item.HostedContents.Add(hostedContent);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Handle Tab Image Exception:" + ex.Message + ",url:" + img.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each emoji element that has an alt attribute with that alt text. It does this
        /// by replacing the element's outer HTML in the serialised document and reloading the whole
        /// document. Elements without alt are left alone.
        /// </summary>
        private void HandleEmojiMessage(HtmlDocument htmlDoc)
        {
            HtmlNodeCollection htmlNodeCollection = htmlDoc.DocumentNode.SelectNodes("//emoji");
            if (htmlNodeCollection != null && htmlNodeCollection.Count > 0)
            {
                foreach (HtmlNode node in htmlNodeCollection)
                {
                    if (node.Attributes.Contains("alt"))
                    {
                        char[] array = node.Attributes["alt"].Value.ToCharArray();
                        string str = string.Empty;
                        foreach (char c in array)
                        {
                            str += c;
                        }
                        GraphMessageToConversation.logger.Debug("The original emoji string:" + node.OuterHtml + ",current emoji string:" + str + ".");
                        htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace(node.OuterHtml, str));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the document has exactly one emoji element and its serialised
        /// form starts with "&lt;p&gt;&lt;emoji" and ends with "&lt;/emoji&gt;&lt;/p&gt;", ignoring
        /// case. In that case the emoji is given BigEmojiSize; otherwise every emoji gets
        /// NormalEmojiSize. Each node is passed to ReplaceEmoji with the chosen size and the
        /// destination's ChangeEmojiFormat setting.
        /// </summary>
        private bool HandlerEmojiMessage(HtmlDocument htmlDoc)
        {
            bool flag = false;
            int size = TCConstant.NormalEmojiSize;
            HtmlNodeCollection htmlNodeCollection = htmlDoc.DocumentNode.SelectNodes("//emoji");
            if (htmlNodeCollection != null && htmlNodeCollection.Count > 0)
            {
                if (htmlNodeCollection.Count == 1 && htmlDoc.DocumentNode.OuterHtml.StartsWith("<p><emoji", StringComparison.OrdinalIgnoreCase) && htmlDoc.DocumentNode.OuterHtml.EndWithIgnoreCase("</emoji></p>"))
                {
                    size = TCConstant.BigEmojiSize;
                }
                foreach (HtmlNode node in htmlNodeCollection)
                {
                    node.ReplaceEmoji(size, this.targetService.TCServiceDescriptor.ChangeEmojiFormat);
                }
            }
            // The result follows the size chosen above, so it is set only by the single-emoji
            // branch.
            if (size == TCConstant.BigEmojiSize)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Goes through the message's attachments in order. Depending on its content type, each one
        /// is registered on item.Attachments, has its &lt;attachment
        /// id="..."&gt;&lt;/attachment&gt; tag rewritten in the HTML, or has a substitution queued
        /// in needReplace. Any rewrite reserialises and reloads the whole document. It only matches
        /// that exact tag text, so a tag with other attributes or spacing is left in place. Each
        /// attachment runs in its own try, so one failure is logged and the rest continue.
        /// </summary>
        public virtual void HandleAttachment(GraphMessage conversation, HtmlDocument htmlDoc, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            foreach (var attachmentNode in conversation.Attachments)
            {
                try
                {
                    // Attachments without an id can't be matched to a tag or keyed on the item, so
                    // they are skipped.
                    if (string.IsNullOrEmpty(attachmentNode.Id))
                    {
                        continue;
                    }

                    // An attachment already on the item isn't processed a second time.
                    if (item.Attachments.ContainsKey(attachmentNode.Id))
                    {
                        continue;
                    }

                    // A reference whose id isn't 36 characters long is shown as its encoded name
                    // instead of being uploaded. For example, "a&b.docx" becomes
                    // <span>a&amp;b.docx</span>.
                    if (attachmentNode.ContentType.Equals("reference") && attachmentNode.Id.Length != 36)
                    {
                        logger.Debug($"Skip current attachment since it's not a sharepoint file:{attachmentNode.ContentUrl}");
                        htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", $"<span>{HttpUtility.HtmlEncode(attachmentNode.Name)}</span>"));
                        continue;
                    }

                    switch (attachmentNode.ContentType)
                    {
                        case "reference":
                            if (!string.IsNullOrEmpty(attachmentNode.ContentUrl))
                            {
                                // Maps the source URL through the caller's replaceMapping before
                                // the name is checked.
                                attachmentNode.ContentUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(attachmentNode.ContentUrl, this.replaceMapping);
                                // Trailing slashes are dropped so that the last '/' found below is
                                // the one before the file name.
                                string temp = attachmentNode.ContentUrl.TrimEnd('/');

                                // handle to lowercase attachment extension
                                if (!attachmentNode.Name.IsNullOrEmpty() && attachmentNode.Name.Contains("."))
                                {
                                    // Lowercases the extension and makes the URL's last segment
                                    // the rewritten name. For example, ".../Shared/Report.DOCX"
                                    // becomes ".../Shared/Report.docx".
                                    attachmentNode.Name = Path.GetFileNameWithoutExtension(attachmentNode.Name) + Path.GetExtension(attachmentNode.Name).ToLower();
                                    attachmentNode.ContentUrl = temp.Substring(0, temp.LastIndexOf('/')) + "/" + attachmentNode.Name;
                                    logger.Warn("Reset the content url as:" + attachmentNode.ContentUrl);
                                }
                                else if (!attachmentNode.Name.IsNullOrEmpty() && !attachmentNode.Name.Contains(".") && tcServiceDescriptor.ChangeAttachmentAsLink)
                                {
                                    // completed the file as link
                                    var anchor = $"<div><a href=\"{HttpUtility.HtmlAttributeEncode(attachmentNode.ContentUrl)}\" title=\"{HttpUtility.HtmlAttributeEncode(attachmentNode.ContentUrl)}\" target=\"_blank\" rel=\"noreferrer noopener\" tabindex=\"-1\">{HttpUtility.HtmlEncode(attachmentNode.Name)}</a></div>";
                                    // A name with no dot, when ChangeAttachmentAsLink is on,
                                    // becomes a clickable link in the body and isn't uploaded.
                                    htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", anchor));
                                    item.Attachments.TryRemove(attachmentNode.Id, out _);
                                    continue;
                                }

                                // A name with an extension, or an extensionless name while
                                // ChangeAttachmentAsLink is off, is kept as an upload.
                                item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                            }
                            else
                            {
                                logger.Debug("Skip current message attachment since the content url is null, attachment:" + attachmentNode?.Id);
                            }
                            break;
                        // The card is registered first, and its Content string is then edited to
                        // point each downloaded image at "../hostedContents/<id>/$value".
                        case "application/vnd.microsoft.card.adaptive":
                            {
                                if (item.Attachments.ContainsKey(attachmentNode.Id))
                                {
                                    continue;
                                }
                                item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                                try
                                {
                                    var cardContent = JsonConvert.DeserializeObject<AdaptiveCardContentBody>(attachmentNode.Content);
                                    if (cardContent.Body != null)
                                    {
                                        // Only images nested as Body, then Items, then Columns,
                                        // then Items are visited. URLs in any other part of the
                                        // card are left unchanged.
                                        cardContent.Body.ForEach(x => x.Items?.ForEach(y => y.Columns?.ForEach(c => c.Items?.ForEach(contentItem =>
                                        {
                                            // This filter is stricter than HandleImage's: it needs
                                            // "graph.microsoft." and "hostedContents", both
                                            // compared without regard to case.
                                            if (contentItem.Url?.ContainsIgnoreCase("graph.microsoft.") == true && contentItem.Url?.ContainsIgnoreCase("hostedContents") == true)
                                            {
                                                var tCMessageQuery = new TCMessageQuery(15001);
                                                tCMessageQuery.Properties.TryAdd(contentItem.Url, null);
                                                // Images are downloaded only when the message wasn't
                                                // sent by an application. An application's card
                                                // keeps its original URLs.
                                                if (conversation.From.Application == null)
                                                {
                                                    // Each card image is fetched in a request of its own
                                                    // rather than in a batch.
                                                    if(this.sourceService.InitializeProperties(tCMessageQuery).GetAwaiter().GetResult().Result != OperationResult.Fail)
                                                    {
                                                        try
                                                        {
                                                            string tempguid = Guid.NewGuid().ToString().ToLowerInvariant().Replace("-", "");
                                                            byte[] bytes = (byte[])tCMessageQuery.Properties[contentItem.Url];
                                                            string base64 = System.Convert.ToBase64String(bytes);
                                                            GraphHostedContent hostedContent = new GraphHostedContent()
                                                            {
                                                                TemporaryId = tempguid,
                                                                ContentBytes = base64,
                                                                ContentType = "image/png"
                                                            };
                                                            item.Size += bytes.Length;
                                                            item.HostedContents.Add(hostedContent);
                                                            // Replaces every occurrence of the URL in the card's
                                                            // JSON text, so repeated references all point to the
                                                            // same hosted content.
                                                            attachmentNode.Content = attachmentNode.Content.Replace(contentItem.Url, $"../hostedContents/{tempguid}/$value");
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            logger.Warn("Card content Exception:" + ex.Message + ",url:" + contentItem.Url);
                                                        }
                                                    }
                                                }
                                            }
                                        }))));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.Error($"Failed to get hostedContents for card. Message ID:{conversation?.Id}, detail:{ex}.");
                                }
                            }
                            break;
                        // The snippet's text is downloaded and rendered as a heading with the
                        // language, followed by a bordered block holding one numbered row per
                        // line. The attachment tag is replaced by the bare attachment id, and
                        // needReplace later swaps that id for the HTML. If the download fails, the
                        // queued value is empty, so the placeholder is simply removed.
                        case "application/vnd.microsoft.card.codesnippet":
                            if (!string.IsNullOrEmpty(attachmentNode.Content))
                            {
                                var codeContent = JsonConvert.DeserializeObject<CodeSnippetContentBody>(attachmentNode.Content);
                                var needReplaceStr = new StringBuilder();
                                if (!string.IsNullOrEmpty(codeContent.CodeSnippetUrl))
                                {
                                    var newQuery = new TCMessageQuery(15002);
                                    newQuery.Properties[codeContent.CodeSnippetUrl] = null;
                                    var response = this.sourceService.InitializeProperties(newQuery).Result;
                                    if (response != null && response.Result == OperationResult.Success)
                                    {
                                        var result = newQuery.Properties[codeContent.CodeSnippetUrl];
                                        if (result != null)
                                        {
                                            // For example, "CSharp" becomes "C#" and "CPP" becomes
                                            // "C++". The ASP replacement applies to every
                                            // occurrence of those three letters.
                                            var language = codeContent.Language.Replace("CSharp", "C#").Replace("ASP", "ASP.NET").Replace("CPP", "C++");
                                            needReplaceStr.Append($"<div><h4 style=\"padding: 8px 16px 8px 0px;font-size: 1.4rem;\">{language}</h4>");
                                            needReplaceStr.Append("<div style=\"border: 1px solid grey;border-radius: 8px;min-width: max-content;\">");
                                            // The text is split on "\n" only. A trailing newline
                                            // gives an empty last row, so "a\nb\n" renders as rows
                                            // 1, 2 and 3.
                                            var resultLines = result.ToString().Split('\n').ToList();
                                            for (var k = 0; k < resultLines.Count; k++)
                                            {
                                                needReplaceStr.Append($"<div style=\"white-space: pre;\"><span style=\"width: 5rem;padding-right: 16px;text-align: right;display: inline-block;\">{k + 1}</span><span>");
                                                needReplaceStr.Append($"{HttpUtility.HtmlEncode(resultLines[k])}</span></div>");
                                            }
                                            needReplaceStr.Append("</div></div>");
                                        }
                                    }
                                }
                                // TryAdd means the first snippet with a given id sets the
                                // replacement.
                                needReplace.TryAdd(attachmentNode.Id, needReplaceStr.ToString());
                                htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", attachmentNode.Id));
                            }
                            else
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:" + attachmentNode?.Id);
                            }
                            break;
                        // A quoted message. Its id is added to ReplaceIds, and the sender inside
                        // its JSON content is rewritten before the attachment is registered.
                        case "messageReference":

                            item.ReplaceIds.Add(attachmentNode.Id);

                            if (attachmentNode.Content.IsNotNullOrEmpty())
                            {
                                try
                                {
                                    var content = Newtonsoft.Json.JsonConvert.DeserializeObject<ReplyMessageContentBody>(attachmentNode.Content);
                                    if (content.MessageSender != null && content.MessageSender.User != null)
                                    {
                                        // Returns an object carrying the external user's Email, or
                                        // null for a user who isn't external. This decides which
                                        // mapping call is used.
                                        var isExUser = TCUserMappingHandler.Instance.IsExternalUser(content.MessageSender.User.Id);
                                        var destUserExisted = isExUser != null ?
                                            TCUserMappingHandler.Instance.GetTargetMappingUserForExternalUser<TCErrorCode>(content.MessageSender.User.Id, isExUser.Email) : TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(content.MessageSender.User.Id, false);
                                        if (destUserExisted.Result == OperationResult.Success && !destUserExisted.DataObject.IsExternalUser(TCUserMappingHandler.Instance))
                                        {
                                            // match the destination user
                                            logger.Info($"Match the destination reply message sender: {destUserExisted.DataObject.DisplayName}.");
                                            content.MessageSender.User.Id = destUserExisted.DataObject.Id;
                                            content.MessageSender.User.DisplayName = destUserExisted.DataObject.DisplayName;
                                        }
                                        else
                                        {
                                            // The original display name is kept, but the id
                                            // becomes the destination service account's.
                                            content.MessageSender.User.Id = targetService.Cache.ServiceAccount.Id;
                                        }
                                    }
                                    else
                                    {
                                        logger.Info($"The message sender of message reference is empty. ID: {content?.MessageId}, current message ID: {conversation?.Id}.");
                                        // A reference without a sender is given a FormerUser
                                        // sender with the service account's id, so the quote still
                                        // has a valid sender.
                                        content.MessageSender = new GraphIdentitySet
                                        {
                                            User = new GraphMessageIdentityForUser
                                            {
                                                DisplayName = TCConstant.FormerUser,
                                                Id = targetService.Cache.ServiceAccount.Id,
                                                UserIdentityType = "aadUser"
                                            }
                                        };
                                    }
                                    // Written back to Content, so the registered attachment
                                    // carries the rewritten sender.
                                    attachmentNode.Content = Newtonsoft.Json.JsonConvert.SerializeObject(content);
                                }
                                catch (Exception ex)
                                {
                                    logger.Error($"Match destination message sender failed{ex}.");
                                }

                            }

                            if (item.Attachments.ContainsKey(attachmentNode.Id))
                            {
                                continue;
                            }
                            item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                            break;
                        // The meeting tag is removed from the body and nothing is uploaded. With
                        // empty content, the tag is left in place.
                        case "meetingReference":
                            if (!string.IsNullOrEmpty(attachmentNode.Content))
                            {
                                logger.Debug("Remove attachment:" + attachmentNode?.Id + " for meeting in team chat migration.");
                                htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", $""));
                            }
                            else
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:{0}", JsonConvert.SerializeObject(attachmentNode));
                            }
                            break;
                        // The "tab::" prefix is stripped to look up TabMapping. A mapped tab
                        // becomes a link to the mapped URL, with the URL-decoded and HTML-encoded
                        // name as its text, while an unmapped tab becomes a coloured span with
                        // that name. For example, "My%20Tab" shows as "My Tab".
                        case "tabReference":
                            var tabId = attachmentNode.Id.Replace("tab::", "");
                            if (TCMappingCache.Instance.TabMapping.ContainsKey(tabId))
                            {
                                // When the tag directly follows a closing div, it already starts
                                // on a new line; otherwise a <br> is put in front of the link.
                                if (htmlDoc.DocumentNode.OuterHtml.Contains($"</div><attachment id=\"tab::{tabId}\"></attachment>"))
                                {
                                    htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"tab::{tabId}\"></attachment>", "<div style=\"display: inline-flex;\"><a href = \"fileUrl\" target=\"_blank\" style=\"text-decoration: none;margin: 0px;font-size: 14px;font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif;color: rgb(0, 114, 198);padding-left: 5px;text-overflow: ellipsis;max-width: 80rem; white-space: nowrap;overflow: hidden;display: block;\">fileName</a></div>".Replace("fileUrl", HttpUtility.HtmlAttributeEncode(TCMappingCache.Instance.TabMapping[tabId])).Replace("fileName", HttpUtility.HtmlEncode(HttpUtility.UrlDecode(attachmentNode.Name)))));
                                }
                                else
                                {
                                    htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"tab::{tabId}\"></attachment>", "<br>" + "<div style=\"display: inline-flex;\"><a href = \"fileUrl\" target=\"_blank\" style=\"text-decoration: none;margin: 0px;font-size: 14px;font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif;color: rgb(0, 114, 198);padding-left: 5px;text-overflow: ellipsis;max-width: 80rem; white-space: nowrap;overflow: hidden;display: block;\">fileName</a></div>".Replace("fileUrl", HttpUtility.HtmlAttributeEncode(TCMappingCache.Instance.TabMapping[tabId])).Replace("fileName", HttpUtility.HtmlEncode(HttpUtility.UrlDecode(attachmentNode.Name)))));
                                }

                            }
                            else
                            {
                                var replaceStr = $"<div><span style=\"color: #6264a7;\">{HttpUtility.HtmlEncode(HttpUtility.UrlDecode(attachmentNode.Name))}</span></div>";
                                if (htmlDoc.DocumentNode.OuterHtml.Contains($"</div><attachment id=\"tab::{tabId}\"></attachment>"))
                                {
                                    htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"tab::{tabId}\"></attachment>", replaceStr));
                                }
                                else
                                {
                                    htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"tab::{tabId}\"></attachment>", "<br>" + replaceStr));
                                }

                            }
                            break;
                        // Turns every "<span style="display:none">" in the serialised body into a
                        // plain visible span. The card itself isn't registered.
                        case "application/vnd.microsoft.card.fluidEmbedCard":
                            needReplace.Add("<span style=\"display:none\">", "<span >");
                            break;
                        // Any other content type is registered unchanged for upload.
                        default:
                            item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Convert attach " + Newtonsoft.Json.JsonConvert.SerializeObject(attachmentNode) + " error " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Runs two passes over each attachment: the first switch only rewrites messageReference
        /// senders, and the second decides what happens to the attachment. Unlike HandleAttachment,
        /// it doesn't skip empty ids, strips the query string from reference links, and uses the
        /// destination chat user instead of the service account as the fallback. Meeting, tab and
        /// fluid cards fall through to plain registration.
        /// </summary>
        public virtual void HandleTabAttachmentForSlack(GraphMessage conversation, HtmlDocument htmlDoc, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            foreach (var attachmentNode in conversation.Attachments)
            {
                try
                {
                    // A reference whose id isn't 36 characters long is shown as its encoded name
                    // instead of being uploaded, just as in HandleAttachment.
                    if (attachmentNode.ContentType.Equals("reference") && attachmentNode.Id.Length != 36)
                    {
                        logger.Debug($"Skip current attachment since it's not a sharepoint file:{attachmentNode.ContentUrl}");
                        htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", $"<span>{HttpUtility.HtmlEncode(attachmentNode.Name)}</span>"));
                        continue;
                    }

                    // handle to match the destination message sender
                    switch (attachmentNode.ContentType)
                    {
                        case "messageReference":

                            item.ReplaceIds.Add(attachmentNode.Id);

                            if (attachmentNode.ContentType.EqualsIgnoreCaseChat("messageReference") && attachmentNode.Content.IsNotNullOrEmpty())
                            {
                                try
                                {
                                    var content = Newtonsoft.Json.JsonConvert.DeserializeObject<ReplyMessageContentBody>(attachmentNode.Content);
                                    if (content.MessageSender != null && content.MessageSender.User != null)
                                    {
                                        // Only GetTargetMappingUser is tried here, without the
                                        // external-user lookup that HandleAttachment does first.
                                        var destUserExisted = TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(content.MessageSender.User.Id, false);
                                        if (destUserExisted.Result == OperationResult.Success && !destUserExisted.DataObject.IsExternalUser(TCUserMappingHandler.Instance))
                                        {
                                            // match the destination user
                                            logger.Info($"Match the destination reply message sender" + destUserExisted.DataObject.DisplayName + ".");
                                            content.MessageSender.User.Id = destUserExisted.DataObject.Id;
                                            content.MessageSender.User.DisplayName = destUserExisted.DataObject.DisplayName;
                                        }
                                        else
                                        {
                                            // If the sender can't be mapped, it keeps its display
                                            // name but takes the destination chat user's id.
                                            content.MessageSender.User.Id = targetService.Cache.ChatUser.Id;
                                        }
                                    }
                                    else
                                    {
                                        logger.Info($"The message sender of message reference is empty. ID: {content?.MessageId}, current message ID: {conversation?.Id}.");
                                        content.MessageSender = new GraphIdentitySet
                                        {
                                            User = new GraphMessageIdentityForUser
                                            {
                                                DisplayName = TCConstant.FormerUser,
                                                Id = targetService.Cache.ChatUser.Id,
                                                UserIdentityType = "aadUser"
                                            }
                                        };
                                    }
                                    attachmentNode.Content = Newtonsoft.Json.JsonConvert.SerializeObject(content);
                                }
                                catch (Exception ex)
                                {
                                    logger.Error($"Match destination message sender failed{ex}.");
                                }
                            }

                            break;
                        default:
                            break;
                    }

                    switch (attachmentNode.ContentType)
                    {
                        case "reference":
                            // A reference already on the item ends this attachment's processing
                            // without touching the HTML.
                            if (item.Attachments.ContainsKey(attachmentNode.Id))
                            {
                                continue;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(attachmentNode.ContentUrl))
                                {
                                    // A reference becomes a link rather than an upload when its
                                    // thumbnail URL equals its content URL, or when its name has
                                    // no dot and ChangeAttachmentAsLink is on.
                                    if (string.Equals(attachmentNode.ThumbnaiUrl, attachmentNode.ContentUrl) || (!attachmentNode.Name.Contains(".") && tcServiceDescriptor.ChangeAttachmentAsLink))
                                    {
                                        // to handle the link URL
                                        string linkUrl = attachmentNode.ContentUrl;
                                        if (attachmentNode.ContentUrl.Contains('?'))
                                        {
                                            // Keeps everything before the first '?'. For example,
                                            // ".../file.pdf?web=1" links to ".../file.pdf".
                                            linkUrl = attachmentNode.ContentUrl.Substring(0, attachmentNode.ContentUrl.IndexOf('?'));
                                        }

                                        htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", $"<div><a href=\"{HttpUtility.HtmlAttributeEncode(linkUrl)}\" title=\"{HttpUtility.HtmlAttributeEncode(linkUrl)}\" target=\"_blank\" rel=\"noreferrer noopener\" tabindex=\"-1\">{HttpUtility.HtmlEncode(attachmentNode.Name)}</a></div>"));
                                    }
                                    else
                                    {
                                        item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                                    }
                                }
                                else
                                {
                                    logger.Debug("Skip current message attachment since the content url is null, attachment:" + attachmentNode?.Id);
                                }
                            }
                            break;
                        case "application/vnd.microsoft.card.adaptive":
                            {
                                if (item.Attachments.ContainsKey(attachmentNode.Id))
                                {
                                    continue;
                                }
                                item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                                try
                                {
                                    var cardContent = JsonConvert.DeserializeObject<AdaptiveCardContentBody>(attachmentNode.Content);
                                    if (cardContent.Body != null)
                                    {
                                        cardContent.Body.ForEach(x => x.Items?.ForEach(y => y.Columns?.ForEach(c => c.Items?.ForEach(contentItem =>
                                        {
                                            if (contentItem.Url?.ContainsIgnoreCase("graph.microsoft.") == true && contentItem.Url?.ContainsIgnoreCase("hostedContents") == true)
                                            {
                                                var tCMessageQuery = new TCMessageQuery(15001);
                                                tCMessageQuery.Properties.TryAdd(contentItem.Url, null);
                                                // Unlike HandleAttachment, there is no check for an
                                                // application sender, so card images are fetched for
                                                // every message.
                                                if (this.sourceService.InitializeProperties(tCMessageQuery).GetAwaiter().GetResult().Result != OperationResult.Fail)
                                                {
                                                    try
                                                    {
                                                        string tempguid = Guid.NewGuid().ToString().ToLowerInvariant().Replace("-", "");
                                                        byte[] bytes = (byte[])tCMessageQuery.Properties[contentItem.Url];
                                                        string base64 = System.Convert.ToBase64String(bytes);
                                                        GraphHostedContent hostedContent = new GraphHostedContent()
                                                        {
                                                            TemporaryId = tempguid,
                                                            ContentBytes = base64,
                                                            ContentType = "image/png"
                                                        };
                                                        item.Size += bytes.Length;
                                                        item.HostedContents.Add(hostedContent);
                                                        attachmentNode.Content = attachmentNode.Content.Replace(contentItem.Url, $"../hostedContents/{tempguid}/$value");
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        logger.Warn("Card content Exception:" + ex.Message + ",url:" + contentItem.Url);
                                                    }
                                                }
                                            }
                                        }))));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.Error($"Failed to get hostedContents for card. Message ID:{conversation?.Id}, detail:{ex}.");
                                }
                            }
                            break;
                        case "application/vnd.microsoft.card.codesnippet":
                            if (!string.IsNullOrEmpty(attachmentNode.Content))
                            {
                                var codeContent = JsonConvert.DeserializeObject<CodeSnippetContentBody>(attachmentNode.Content);
                                var needReplaceStr = new StringBuilder();
                                if (!string.IsNullOrEmpty(codeContent.CodeSnippetUrl))
                                {
                                    var newQuery = new TCMessageQuery(15002);
                                    newQuery.Properties[codeContent.CodeSnippetUrl] = null;
                                    var response = this.sourceService.InitializeProperties(newQuery).Result;
                                    if (response != null && response.Result == OperationResult.Success)
                                    {
                                        var result = newQuery.Properties[codeContent.CodeSnippetUrl];
                                        if (result != null)
                                        {
                                            var language = codeContent.Language.Replace("CSharp", "C#").Replace("ASP", "ASP.NET").Replace("CPP", "C++");
                                            needReplaceStr.Append($"<div><h4 style=\"padding: 8px 16px 8px 0px;font-size: 1.4rem;\">{language}</h4>");
                                            needReplaceStr.Append("<div style=\"border: 1px solid grey;border-radius: 8px;min-width: max-content;\">");
                                            var resultLines = result.ToString().Split('\n').ToList();
                                            for (var k = 0; k < resultLines.Count; k++)
                                            {
                                                needReplaceStr.Append($"<div style=\"white-space: pre;\"><span style=\"width: 5rem;padding-right: 16px;text-align: right;display: inline-block;\">{k + 1}</span><span>");
                                                needReplaceStr.Append($"{HttpUtility.HtmlEncode(resultLines[k])}</span></div>");
                                            }
                                            needReplaceStr.Append("</div></div>");
                                        }
                                    }
                                }
                                // The same code-snippet placeholder scheme as HandleAttachment
                                // uses. ConvertForSlack doesn't apply needReplace afterwards, so
                                // the bare id stays in the body.
                                needReplace.TryAdd(attachmentNode.Id, needReplaceStr.ToString());
                                htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachmentNode.Id}\"></attachment>", attachmentNode.Id));
                            }
                            else
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:" + attachmentNode?.Id);
                            }
                            break;
                        // messageReference also ends up here after its sender was rewritten in the
                        // first switch, and is registered like any other type.
                        default:
                            if (item.Attachments.ContainsKey(attachmentNode.Id))
                            {
                                continue;
                            }
                            item.Attachments.TryAdd(attachmentNode.Id, attachmentNode);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Convert attach " + Newtonsoft.Json.JsonConvert.SerializeObject(attachmentNode) + " error " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Works like HandleImage, but it filters on "graph.microsoft." and only remembers the
        /// first img node for each src, so a later tag with the same src keeps its Graph URL.
        /// Images are replaced only when the whole batched request succeeds; otherwise every image
        /// keeps its original src.
        /// </summary>
        public virtual void HandleTabImageForSlack(HtmlDocument htmlDoc, ConversationTopic item, ConversationItem conversationItem)
        {
            HtmlNodeCollection nodeCollection = htmlDoc.DocumentNode.SelectNodes("//img");
            if (nodeCollection == null || nodeCollection.Count == 0)
            {
                return;
            }

            TCMessageQuery tCMessageQuery = new TCMessageQuery(15001);
            Dictionary<string, HtmlNode> imgNodes = new Dictionary<string, HtmlNode>();
            foreach (HtmlNode node in nodeCollection)
            {
                if (node.Attributes.Contains("src") && !string.IsNullOrEmpty(node.Attributes["src"].Value) && node.Attributes["src"].Value.Contains("graph.microsoft.") && node.Attributes["src"].Value.Contains("hostedContents"))
                {
                    // A repeated src is queried only once.
                    tCMessageQuery.Properties.TryAdd(node.Attributes["src"].Value, null);
                    // TryAdd keeps the first node seen for each src.
                    imgNodes.TryAdd(node.Attributes["src"].Value, node);
                }
            }

            if (imgNodes.Count > 0)
            {
                var response = this.sourceService.InitializeProperties(tCMessageQuery).GetAwaiter().GetResult();
                // Unlike HandleImage, a failed batch skips every image, even one whose bytes did
                // arrive.
                if (response.Result == OperationResult.Success)
                {
                    imgNodes.ForEachChat(imgNode =>
                    {
                        try
                        {
                            if (tCMessageQuery.Properties.ContainsKey(imgNode.Key))
                            {
                                string tempguid = Guid.NewGuid().ToString().ToLowerInvariant().Replace("-", "");
                                string tempSrc = "../hostedContents/" + tempguid + "/$value";
                                imgNode.Value.SetAttributeValue("src", tempSrc);

                                byte[] bytes = (byte[])tCMessageQuery.Properties[imgNode.Key];
                                string base64 = System.Convert.ToBase64String(bytes);
                                if (imgNode.Value.Attributes.Contains("width") && imgNode.Value.Attributes.Contains("height"))
                                {
                                    imgNode.Value.SetAttributeValue("style", "vertical-align:bottom; width:" + imgNode.Value.Attributes["width"].Value + "px; height:" + imgNode.Value.Attributes["height"].Value + "px");
                                }
                                GraphHostedContent hostedContent = new GraphHostedContent()
                                {
                                    TemporaryId = tempguid,
                                    ContentBytes = base64,
                                    ContentType = "image/png",
                                };
                                item.Size += bytes.Length;
                                item.HostedContents.Add(hostedContent);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Warn("HandleTabImage Exception:" + ex.Message + ",url:" + imgNode.Key);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Sets the sender fields as HandleTabFromForSlack does, with the Teams user mapping: a
        /// mapped internal user shows the destination name and id, any other sender keeps its
        /// source name and id.
        /// </summary>
        public virtual void HandleTabFrom(GraphMessage conversation, ConversationTopic item)
        {
            // A message without From, or whose identity resolves to null, is shown as FormerUser.
            // PostedById and PostByType are left unset in that case.
            var from = conversation.From?.UnNullObject;
            if (from == null)
            {
                item.PostedBy = TCConstant.FormerUser;
                return;
            }

            string displayName = from.DisplayName;
            string userId = from.Id;
            // Only user identities go through mapping. Applications and other identities keep
            // their source display name and id.
            if (from is GraphMessageIdentityForUser)
            {
                try
                {
                    var mapResult = TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(from.Id, false);
                    if (mapResult.Result == OperationResult.Success && !mapResult.DataObject.IsExternalUser(TCUserMappingHandler.Instance))
                    {
                        displayName = mapResult.DataObject.GetViewDisplayName(TCUserMappingHandler.Instance);
                        userId = mapResult.DataObject.Id;
                    }
                }
                catch (Exception ex)
                {
                    // A mapping exception is logged at Warn and the source name and id are used
                    // instead.
                    logger.Warn($"An error occurred while getting user mapping for user:{from.DisplayName},Detail:{ex}");
                }
            }

            // Falls back to FormerUser only when the name is empty. The id is kept even then.
            item.PostedBy = displayName.IsNullOrEmpty() ? TCConstant.FormerUser : displayName;
            item.PostedById = userId;
            item.PostByType = "aadUser";
        }

        /// <summary>
        /// A forwarded part of a message can't be posted as a forward, so each node Teams marks as
        /// forwarded becomes a quote of its content.
        /// </summary>
        public virtual void HandleForwardMessage(HtmlDocument htmlDoc)
        {
            // The match is on the itemtype attribute of any element. The replacement keeps only
            // the node's inner HTML, so the element's own tag and attributes are dropped.
            var forwardNodes = htmlDoc.DocumentNode.SelectNodes("//*[@itemtype='http://schema.skype.com/Forward']");
            if (forwardNodes == null)
            {
                return;
            }
            foreach (HtmlNode forwardNode in forwardNodes)
            {
                forwardNode.ParentNode.ReplaceChild(HtmlNode.CreateNode("<blockquote>" + forwardNode.InnerHtml + "</blockquote>"), forwardNode);
            }
        }

        public virtual void HandleTabFromForSlack(GraphMessage conversation, ConversationTopic item)
        {
            // With no From, nothing is set, and the item keeps whatever sender fields it already
            // has.
            if (conversation.From == null) return;
            var from = conversation.From.UnNullObject;
            var sourceService = this.sourceService.ParseObject<SCService>();
            var userUtility = new SlackUserUtility(sourceService);
            // The source user is looked up by From id. If it has no display name, the From display
            // name is used, or FormerUser if that is empty too, and PostedById stays unset.
            var user = userUtility.GetUser(from.Id, "", false, "", "");

            item.PostedBy = from.DisplayName;
            if (string.IsNullOrEmpty(user?.DisplayName))
            {
                if (item.PostedBy.IsNullOrEmpty())
                {
                    item.PostedBy = TCConstant.FormerUser;
                }
                return;
            }

            string chatUserDisplayName = user.DisplayName;
            string chatUserId = user.UserId;
            try
            {
                var mapResult = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(sourceService.SlackChatService, user.UserId, "");

                // Any result other than Fail counts as a match. An external mapped user keeps the
                // Slack user's own name and id.
                if(mapResult.Result != OperationResult.Fail)
                {
                    if (!mapResult.DataObject.IsExternalUser(TCUserMappingHandler.Instance))
                    {
                        chatUserDisplayName = mapResult.DataObject.GetViewDisplayName(TCUserMappingHandler.Instance);
                        chatUserId = mapResult.DataObject.Id;
                    }
                }
                
            }
            catch (Exception ex)
            {
                logger.Warn($"An error occurred while getting user mapping for user:{from.DisplayName},Detail:{ex}");
            }
            
            item.PostedBy = chatUserDisplayName.IsNullOrEmpty() ? TCConstant.FormerUser : chatUserDisplayName;
            item.PostedById = chatUserId;
            // Set to "aadUser" whichever id was chosen, including a Slack user id that wasn't
            // mapped.
            item.PostByType = "aadUser";
        }

        // construct the HTML separately body
        public virtual void ConstructHTMLReplySeparatelyBody(ConversationItem originalItem, ConversationTopic topic, SCChat srcChat)
        {
        }

        /// <summary>
        /// Wraps the ToHtmlStringForSlack(false) output of each reply, in order, inside one padded
        /// div. With no replies it still returns the empty wrapper div.
        /// </summary>
        public virtual string AddReply(ConversationItem topic)
        {
            StringBuilder replyContent = new StringBuilder();
            logger.Info("Add the reply body into root message.count:{0}.", topic.Replies.Count);
            replyContent.Append("<div  style=\"padding:0 12px;\">");
            foreach (var item in topic.Replies)
            {
                    replyContent.Append(item.ToHtmlStringForSlack(false));
            }
            replyContent.Append("</div>");
            return replyContent.ToString();
        }

        /// <summary>
        /// Download file
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="downloadUrl"></param>
        /// <returns></returns>
        private Stream DownloadSlackFile(string localPath, string downloadUrl)
        {
            // Downloads to localPath through the retry helper, then opens the file read-only. The
            // caller owns the returned stream and must dispose it, and the file stays on disk
            // afterwards.
            var retryHelper = new AveTaskRetryHelper(10, true);

            retryHelper.ExecuteWithRetryMechanism(() =>
            {
                using (var webclient = new System.Net.WebClient())
                {
                    webclient.DownloadFile(downloadUrl, localPath);
                }
            });
            return new FileStream(localPath, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Renumbers the message's &lt;at id="N"&gt; tags from 0, in ascending order of their
        /// original ids, and rewrites the matching mentions to destination users so that
        /// item.Mentions and the HTML stay paired by id. Tags with no matching mention, and second
        /// mentions of a user already seen under a different name, are removed. Unmapped users,
        /// conversations and apps become plain spans. The work is done on a Clone of
        /// conversation.Mentions, which is updated as tags are processed.
        /// </summary>
        public virtual void HandleMentions(GraphMessage conversation, HtmlDocument htmlDoc, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            var mentionsNodes = htmlDoc.DocumentNode.SelectNodes("//at");
            if (mentionsNodes == null || mentionsNodes.Count == 0)
            {
                return;
            }

            // The next new id to assign. It is advanced before the mapping outcome is known, so a
            // mention that later turns into a plain span still uses up a number.
            int mentionIndex = 0;
            // Ids of users who have already been given a tag.
            List<string> userIds = new List<string>();
            // Original ids of other mentions of an already-seen user under the same display name.
            // These are allowed to keep their own tag.
            List<int> mentionIndex2 = new List<int>();
            _ = !(this.sourceService is TCService) ? string.Empty : (this.sourceService as TCService).Cache.TenantId;

            var mentions = conversation.Mentions.Clone<List<GraphMention>>();
            Dictionary<string, string> userDisplayNameMapping = new Dictionary<string, string>();
            // For each mentioned user id, joins the display names of all that user's mentions with
            // spaces. For example, a user mentioned as "Ann" and "Lee" maps to "Ann Lee", which
            // rebuilds a name split across several tags.
            conversation.Mentions.Clone<List<GraphMention>>()
                .Where(tempSub => tempSub.Mentioned.UnNullObject is GraphMessageIdentityForUser)
                .GroupBy(sub => sub.Mentioned.UnNullObject.Id)
                .ForEachChat(u =>
                {
                    u.ForEachChat(d =>
                    {
                        if (userDisplayNameMapping.ContainsKey(d.Mentioned.UnNullObject.Id))
                        {
                            userDisplayNameMapping[d.Mentioned.UnNullObject.Id] = userDisplayNameMapping[d.Mentioned.UnNullObject.Id] + " " + d.Mentioned.UnNullObject.DisplayName;
                        }
                        else
                        {
                            userDisplayNameMapping[d.Mentioned.UnNullObject.Id] = d.Mentioned.UnNullObject.DisplayName;
                        }
                    });
                });

            var docMentionNodes = mentionsNodes.ToList();
            // Tags are processed in ascending order of their original ids. A tag without an id
            // counts as -1 and comes first.
            docMentionNodes.Sort((x, y) =>
            {
                int xId = int.Parse(!string.IsNullOrEmpty(x.GetAttributeValue("id", null)) ? x.GetAttributeValue("id", null) : "-1");
                int yId = int.Parse(!string.IsNullOrEmpty(y.GetAttributeValue("id", null)) ? y.GetAttributeValue("id", null) : "-1");
                return xId.CompareTo(yId);
            });

            // Maps an original tag id to its final text. idDic maps it to the new id, so a second
            // tag with the same original id reuses both.
            Dictionary<int, string> mentionOldIdMap = new Dictionary<int, string>();
            Dictionary<int, int> idDic = new Dictionary<int, int>();
            foreach (var mentionsNode in docMentionNodes)
            {
                logger.Debug($"Start to handle the mention node:{mentionsNode.OuterHtml}");
                var atId = mentionsNode.GetAttributeValue("id", null);
                if (atId != null)
                {
                    int tempMentionId = int.Parse(atId);
                    // The repeat tag gets the first tag's text and new id, and a copy of that
                    // mention is added, so the list holds one entry per tag.
                    if (mentionOldIdMap.ContainsKey(tempMentionId))
                    {
                        var tempFirstSub = item.Mentions.FirstOrDefault(sub => sub.Id == idDic[tempMentionId]);
                        item.Mentions.Add(tempFirstSub.Clone<GraphMention>());
                        mentionsNode.InnerHtml = mentionOldIdMap[tempMentionId];
                        mentionsNode.SetAttributeValue("id", (idDic[tempMentionId]).ToString());
                        continue;
                    }
                    var tempMention = mentions.FirstOrDefault(sub => sub.Id == tempMentionId);
                    if (tempMention != null)
                    {
                        // A user who has already been seen: the mention is kept only when it was
                        // recorded as a same-name repeat. Otherwise its tag is removed, so for
                        // "Ann" (id 0) and "Lee" (id 1) only tag 0 remains.
                        if (userIds.Contains(tempMention.Mentioned.UnNullObject.Id))
                        {
                            if (mentionIndex2.Contains(tempMention.Id))
                            {
                                logger.Debug($"Current mentionid:{tempMention.Mentioned.UnNullObject.Id} indexId: {tempMentionId} is exist");
                            }
                            else
                            {
                                logger.Debug($"Current mentionid:{tempMention.Mentioned.UnNullObject.Id} indexId: {tempMentionId} is duplited");
                                needReplace.TryAdd(mentionsNode.OuterHtml, "");
                                mentions.Remove(tempMention);
                                continue;
                            }
                        }
                        else
                        {
                            userIds.Add(tempMention.Mentioned.UnNullObject.Id);
                            // Reads the original conversation.Mentions and compares id and display
                            // name, so a second "Ann" is allowed to stay but "Lee" isn't.
                            foreach (var same_mention in conversation.Mentions.Where(sub => sub?.Mentioned?.UnNullObject?.Id == tempMention.Mentioned.UnNullObject.Id && sub?.Mentioned?.UnNullObject.DisplayName == tempMention.Mentioned.UnNullObject.DisplayName && sub?.Id != tempMention.Id).ToList())
                            {
                                mentionIndex2.Add(same_mention.Id);
                            }
                        }
                        // The tag and the mention get the same new id, which keeps them paired.
                        mentionsNode.SetAttributeValue("id", (mentionIndex).ToString());
                        tempMention.Id = mentionIndex;
                        mentionIndex++;
                        var mentionObject = tempMention.Mentioned.UnNullObject;
                        if (mentionObject != null)
                        {
                            if(mentionObject is GraphMessageIdentityForUser)
                            {
                                // Returns an object carrying the external user's Email, or null.
                                // It decides which mapping call is used.
                                var isExUser = TCUserMappingHandler.Instance.IsExternalUser(mentionObject.Id);
                                var destUserExisted = isExUser != null ? 
                                    TCUserMappingHandler.Instance.GetTargetMappingUserForExternalUser<TCErrorCode>(mentionObject.Id, isExUser.Email) : TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(mentionObject.Id, false);
                                var destinationDisplayName = "";
                                if (destUserExisted.Result == OperationResult.Success && !string.IsNullOrEmpty(destUserExisted.DataObject.DisplayName))
                                {
                                    // match the destination user
                                    logger.Debug($"Got destination mentioned user: {destUserExisted.DataObject.DisplayName}");
                                    tempMention.Mentioned.User.Id = destUserExisted.DataObject.Id;
                                    destinationDisplayName = destUserExisted.DataObject.DisplayName;
                                    // A guest is shown with " (Guest)" added to its name, for
                                    // example "Ann (Guest)".
                                    if (destUserExisted.DataObject.IsGuestUser())
                                    {
                                        destinationDisplayName += " (Guest)";
                                    }
                                }
                                // 1. to external user and not match the group users, replace as the original user tag
                                // 2. to another external user that is not mapped in the same conversation, replace as the original user tag
                                else if (destUserExisted.DataObject.IsExternalUser(TCUserMappingHandler.Instance) && 
                                    (!TCUserMappingHandler.Instance.InUserMapping(isExUser?.Email) || userDisplayNameMapping.Keys.Any(sub => sub == ((mentionObject as GraphMessageIdentityForUser).Id))))
                                {
                                    logger.Debug($"Current user {mentionObject.Id} is an external user, and is not mapped");
                                    destinationDisplayName = destUserExisted.DataObject.DisplayName;
                                    if (userDisplayNameMapping.Keys.Any(sub => sub == (mentionObject as GraphMessageIdentityForUser).Id))
                                    {
                                        // A user whose name was split across tags shows the joined
                                        // name, for example "Ann Lee".
                                        destinationDisplayName = userDisplayNameMapping[(mentionObject as GraphMessageIdentityForUser).Id];
                                    }
                                }
                                else
                                {
                                    // A user who can't be mapped is shown as a span with the
                                    // source directory name, or with the mention text if the
                                    // lookup fails. The mention is dropped from the list, which
                                    // can leave gaps in the ids that follow, such as 0, then 2.
                                    logger.Debug($"Didn't get destination mentioned user: {mentionObject.Id}");
                                    // to handle not-exist user
                                    User notExistUser = null;
                                    try
                                    {
                                        notExistUser = (((TCUserMappingHandler.Instance.SrcCache.GetSingleUserAsync(mentionObject.Id)).Result) as object).ParseObject<User>();
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.Warn($"Failed to get source user by id:{mentionObject.Id}, Detail:{ex}");
                                    }
                                    if (notExistUser != null)
                                    {
                                        destinationDisplayName = notExistUser.GetViewDisplayName(TCUserMappingHandler.Instance);
                                    }
                                    else
                                    {
                                        destinationDisplayName = tempMention.MentionText;
                                    }
                                    // "<" is replaced with "_" so the name can't open a tag, for
                                    // example "a<b" becomes "a_b". ReplaceHtmlCharsChat then
                                    // handles the remaining characters.
                                    destinationDisplayName = destinationDisplayName.Replace("<", "_");
                                    destinationDisplayName = destinationDisplayName.ReplaceHtmlCharsChat(false);
                                    needReplace.TryAdd(mentionsNode.OuterHtml, destinationDisplayName.GetLinkSpanInHtml());
                                    mentions.Remove(tempMention);
                                    continue;
                                }

                                // Entities are decoded first and "<" replaced after, so "Tom &amp;
                                // Co" becomes "Tom & Co" and "&lt;b" becomes "_b".
                                destinationDisplayName = HttpUtility.HtmlDecode(destinationDisplayName);
                                destinationDisplayName = destinationDisplayName.Replace("<", "_");
                                tempMention.Mentioned.User.DisplayName = destinationDisplayName;
                                tempMention.MentionText = destinationDisplayName;
                                mentionsNode.InnerHtml = destinationDisplayName;
                            }
                            else if (mentionObject is GraphMessageIdentityForConversation)
                            {
                                // A conversation mention becomes a coloured span with its
                                // HTML-encoded name and isn't added to item.Mentions.
                                needReplace.Add(mentionsNode.OuterHtml, "<span style=\"color: #6264a7;\">" + HttpUtility.HtmlEncode(mentionObject.DisplayName) + "</span>");
                                continue;
                            }
                            else if (mentionObject is GraphMessagIdentityForApp)
                            {
                                // There's no continue here, so the check below still runs. It only
                                // adds a mention whose Application is null.
                                string appDisplayName = mentionObject.DisplayName;
                                needReplace.TryAdd(mentionsNode.OuterHtml, appDisplayName.GetLinkSpanInHtml());
                            }
                        }
                        // A mention is added only when it isn't an application and names a device,
                        // conversation, user or tag.
                        if (tempMention.Mentioned != null && tempMention.Mentioned.Application == null
                            && (tempMention.Mentioned.Device != null || tempMention.Mentioned.Conversation != null || tempMention.Mentioned.User != null || tempMention.Mentioned.Tag != null))
                        {
                            item.Mentions.Add(tempMention);
                            mentionOldIdMap.Add(tempMentionId, tempMention.MentionText);
                            idDic.Add(tempMentionId, tempMention.Id);
                        }
                    }
                    else
                    {
                        logger.Debug($"Start to remove the useless mention :{mentionsNode.OuterHtml}");
                        needReplace.TryAdd(mentionsNode.OuterHtml, "");
                    }
                }
                else
                {
                    logger.Debug($"Start to remove the useless mention :{atId}");
                    needReplace.TryAdd(mentionsNode.OuterHtml, mentionsNode.InnerHtml.AppendHtmlSpan());
                    mentionsNode.Remove();
                }
            }

            // Sorted by the new ids, so the list order follows the renumbered tags.
            item.Mentions = item.Mentions.OrderBy(m => m.Id).ToList();
        }

        /// <summary>
        /// Runs after the image and attachment handlers, so only img tags still without a non-empty
        /// src are dropped.
        /// </summary>
        private void ClearEmptySrcAttribute(HtmlDocument htmlDoc)
        {
            HtmlNodeCollection htmlNodeCollection = htmlDoc.DocumentNode.SelectNodes("//img");
            if (htmlNodeCollection != null && htmlNodeCollection.Count > 0)
            {
                foreach (HtmlNode node in htmlNodeCollection)
                {
                    if (!node.Attributes.Contains("src") || string.IsNullOrEmpty(node.Attributes["src"].Value))
                    {
                        node.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Sums the decoded sizes of all hosted contents. When the total exceeds 2,097,152 bytes,
        /// every image is replaced by a thumbnail, not just the large ones; for example, three
        /// images of 800 KB each, 2.4 MB in total, are all thumbnailed. The format is taken from
        /// ContentType without the "image/" prefix. Size isn't recalculated afterwards, and
        /// exceptions are rethrown, which fails the whole conversion.
        /// </summary>
        private void ShrinkHostedContent(ConversationTopic item)
        {
            try
            {
                var hostedContents = item.HostedContents;
                long totalOriginalSize = 0;
                foreach (var val in hostedContents)
                {
                    int originalSize = System.Convert.FromBase64String(val.ContentBytes).Length;
                    totalOriginalSize += originalSize;
                }
                if (totalOriginalSize > 2097152)
                {
                    logger.Debug("RootMessage:" + item.Body + " total size is bigger than 2M.");
                    foreach (var val in hostedContents)
                    {
                        Image img = ImageHelper.Base64StringToImage(val.ContentBytes);
                        logger.Debug($"Graph hosted content {val?.TemporaryId}. Original image width:{img.Width}, height:{img.Height}");
                        val.ContentBytes = ImageHelper.GetThumbnailBase64String(img, val.ContentType.Replace("image/", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to shrink hosted content, Error: {ex}");
                throw;
            }
        }

        private static string GetPersonalPartUrl(string userPrincipalName)
        {
            string replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(delegate (KeyValuePair<string, string> a)
            {
                replaceUser = replaceUser.Replace(a.Key, a.Value);
            });
            return replaceUser;
        }

        /// <summary>
        /// Rewrites the personal segment to userPrincipalName, with its domain changed to
        /// finalDomain. This happens when the URL contains the destination chat user's own personal
        /// segment or when the given name differs from that user's; otherwise the URL is returned
        /// unchanged. Regex.Replace rewrites every match.
        /// </summary>
        private string GenerateDestOneDrive(string url, string userPrincipalName, string finalDomain)
        {
            if (url.ToLower().Contains(GraphMessageToConversation.GetPersonalPartUrl(this.targetService.Cache.ChatUser.User.UserPrincipalName).ToLower()) || !string.Equals(userPrincipalName, this.targetService.Cache.ChatUser.User.UserPrincipalName, StringComparison.OrdinalIgnoreCase))
            {
                string toUser = GraphMessageToConversation.GetPersonalPartUrl(userPrincipalName.ReplaceDomain(finalDomain));
                return Regex.Replace(url, GraphMessageToConversation.pattern, toUser);
            }
            return url;
        }

        /// <summary>
        /// Works like GenerateDestOneDrive but checks against the source service's chat user and
        /// doesn't change the domain.
        /// </summary>
        private static string GenerateSrcOneDrive(TCService sourceService, string url, string userPrincipalName)
        {
            if (url.ToLower().Contains(GraphMessageToConversation.GetPersonalPartUrl(sourceService.Cache.ChatUser.User.UserPrincipalName).ToLower()) || !string.Equals(userPrincipalName, sourceService.Cache.ChatUser.User.UserPrincipalName, StringComparison.OrdinalIgnoreCase))
            {
                string toUser = GraphMessageToConversation.GetPersonalPartUrl(userPrincipalName);
                return Regex.Replace(url, GraphMessageToConversation.pattern, toUser);
            }
            return url;
        }

        /// <summary>
        /// After URL mapping, every occurrence of the source chat id in the HTML, including in
        /// plain text, becomes the destination chat id.
        /// </summary>
        private string HandleUrlsInMessage(string inputText)
        {
            var result = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(inputText, this.replaceMapping);
            result = result.Replace(srcChat.Id, dstChatId);
            return result;
        }

        private string HandleUrlsInMessageForSlack(string inputText)
        {
            var result = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(inputText);
            return result;
        }

        /// <summary>
        /// Prefers the vti_lastheight and vti_lastwidth properties, then the photo height and width
        /// in the fast-metadata JSON, then the 420 by 240 defaults, and passes the result to
        /// GetSuitableSize. The casts truncate, so 300.7 becomes 300. On an exception it returns,
        /// unscaled, whatever values were read before the failure.
        /// </summary>
        private (double, double) GetImageWidthAndHeight(IAveFile file)
        {
            double width = 420;
            double height = 240;
            try
            {
                object value2 = file.Properties.ContainsKey("vti_lastheight") ? file.Properties["vti_lastheight"] : null;
                object value1 = file.Properties.ContainsKey("vti_lastwidth") ? file.Properties["vti_lastwidth"] : null;
                string mediaServiceFastMetadata = file.Properties.ContainsKey("vti_mediaservicefastmetadata") ? file.Properties["vti_mediaservicefastmetadata"].ToString() : null;
                if (value2 != null && value1 != null)
                {
                    height = System.Convert.ToDouble(value2);
                    width = System.Convert.ToDouble(value1);
                    logger.Info($"Retrieved height {height} and width {width} from property.");
                }
                else if (mediaServiceFastMetadata != null)
                {
                    var obj = JObject.Parse(mediaServiceFastMetadata);
                    height = System.Convert.ToDouble(obj["photo"]["height"]);
                    width = System.Convert.ToDouble(obj["photo"]["width"]);
                    logger.Info($"Retrieved height {height} and width {width} from image property.");
                }
                else
                {
                    logger.Info($"There is no image property of file " + file.Name + ", will use default size.");
                }
                return ImageHelper.GetSuitableSize((int)width, (int)height);
            }
            catch (Exception ex)
            {
                logger.Warn($"Retrieve image height and width failed and will use default size, file: {file?.Name}, details:{ex}");
            }
            return (width, height);
        }


        /// <summary>
        /// A null or empty source is returned as it is. Anything else is mapped with
        /// replaceMapping, which is the mapping set by the most recent Convert.
        /// </summary>
        protected string ReplaceUrls(string source)
        {
            if (source.IsNullOrEmpty())
            {
                return source;
            }
            source = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(source, this.replaceMapping);
            return source;
        }
    }
}
