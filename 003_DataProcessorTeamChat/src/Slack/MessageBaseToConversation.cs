/*
 * Converts exported Slack messages into ConversationTopic items for a team-chat target. Body,
 * subject, importance, hosted images, attachments and mentions come from a RootMessage built by
 * TopicMessageMessageConverter; timestamps come from the Slack message itself. Convert fills a
 * topic or reply and, for a top-level message, converts its replies by calling itself through
 * GetRepliesForHTMLBody. PostConvert copies the same fields but also resolves the poster through
 * the user mapping, rewrites <at> mention tags with mapped names and shrinks images whose total is
 * too large. Both first set the static CommonConverter time zone and date format from the target
 * descriptor. The mention counter lives on the instance, so mention ids keep growing across every
 * message one converter handles.
 */
using RalmeNo.GCommon.Utility;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using System.Collections.Generic;
using System.Drawing;
using Util.ChatUtil;
using Util.Graph;

namespace Data.Processor.TeamChat.Slack
{
    public class MessageBaseToConversation : IMessageConvert<Util.SlackOfflineAPI.Objects.MessageBase, bool, ConversationItem>
    {
        /// <summary>
        /// Is null when the target's descriptor is not a TCServiceDescriptor. Every conversion
        /// reads TimeZone and DateTimeFormat from it.
        /// </summary>
        protected TCServiceDescriptor tcServiceDescriptor
        {
            get
            {
                return this.targetService.ServiceDescriptor as TCServiceDescriptor;
            }
        }
        private readonly TCService targetService;
        private SCService sourceService;
        private readonly SCChat srcChat;
        /// <summary>
        /// Passed through to ConvertForSlack when replies are turned into HTML items.
        /// </summary>
        private bool isHTML;

        /// <summary>
        /// Next mention id. It is only ever incremented and never reset, so ids stay unique within
        /// one converter instance.
        /// </summary>
        private int index;

        /// <summary>
        /// The source service is read from srcChat, so srcChat must not be null.
        /// </summary>
        public MessageBaseToConversation(SCChat srcChat, TCService destTCService, bool isHTML = false)
        {
            this.targetService = destTCService;
            this.sourceService = srcChat.SCService;
            this.srcChat = srcChat;
            this.isHTML = isHTML;
        }

        /// <summary>
        /// Virtual, so a subclass can return another topic type. The base version builds the topic
        /// with the target's time zone and date format.
        /// </summary>
        public virtual ConversationTopic GenerateItem(bool isReply = false)
        {
            return new ConversationTopic(this.tcServiceDescriptor.TimeZone, this.tcServiceDescriptor.DateTimeFormat);
        }

        #region Convert operations

        public virtual ConversationItem Convert(Util.SlackOfflineAPI.Objects.MessageBase msg, bool isReply = false)
        {
            try
            {
                // These are static settings shared by every CommonConverter call, so they are set
                // again before each conversion.
                CommonConverter.TimeZone = tcServiceDescriptor.TimeZone;
                CommonConverter.DateTimeFormat = tcServiceDescriptor.DateTimeFormat;
                var rootMessage = (RootMessage)CommonConverter.Convert(false, msg, new TopicMessageMessageConverter(srcChat, targetService)).Extention;
                var item = GenerateItem(isReply);
                // All four times start from the Slack post time in round-trip "o" format; an edit
                // below replaces three of them.
                item.Id = msg.ClientMsgId;
                item.PostedTime = msg.Time.ToString("o");
                item.SrcLastEditedTime = msg.Time.ToString("o");
                item.SrcLastModifiedTime = msg.Time.ToString("o");
                item.ModifiedTime = msg.Time.ToString("o");

                item.SrcDeletedTime = rootMessage.DeletedDateTime;
                item.Body = rootMessage.Body.Content;
                item.IsDeleted = false;
                // A message counts as edited only when the export carries an Editor record.
                item.IsEdited = msg.Editor != null;
                item.Subject = rootMessage.Subject;
                item.Important = rootMessage.Importance ?? "";
                item.PostTimeTicks = msg.Time.Ticks.ToString();
                item.ModifyTimeTicks = msg.Time.Ticks.ToString();
                item.OriginalMessage = msg.Text;
                // Size is added to whatever value GenerateItem gave the item.
                item.Size += rootMessage.GetSize();
                item.PostedById = msg.UserId;
                item.PostedBy = msg.UserName;
                item.HostedContents = rootMessage.HostedContents;
                item.Mentions = rootMessage.Mentions;
                item.IsReply = isReply;

                if (item.IsEdited)
                {
                    item.SrcLastEditedTime = msg.Editor.EditedTime.ToString("o");
                    item.SrcLastModifiedTime = msg.Editor.EditedTime.ToString("o");
                    item.ModifiedTime = msg.Editor.EditedTime.ToString("o");
                    item.ModifyTimeTicks = msg.Editor.EditedTime.Ticks.ToString();
                }

                // slack has boardcast message, boardcast means even it's a reply message,also want to send this message to channel. in Slack, this message has 2 messages items, origin reply ts and new boardcast ts, so in here, we use ts +10ms to simulate boardcast ts.
                if (msg.UniqueId.EndsWith("_broadCast"))
                {
                    // E.g. a post at 09:00:00.000 becomes 09:00:00.010 for both the posted and
                    // modified times.
                    item.PostedTime = item.PostedTime.ToUniversalTime().AddMilliseconds(10).ToString("o");
                    item.ModifiedTime = item.ModifiedTime.ToUniversalTime().AddMilliseconds(10).ToString("o");
                }
                foreach (var attachment in rootMessage.Attachments)
                {
                    // TryAdd is keyed by attachment Id, so a duplicate id keeps the first
                    // attachment.
                    item.Attachments.TryAdd(attachment.Id, attachment);
                }

                // Replies are converted only for a top-level message. GetRepliesForHTMLBody calls
                // Convert with isReply true, so nesting stops at one level.
                if (!isReply)
                {
                    item.Replies = GetRepliesForHTMLBody(msg);
                }
                else
                {
                    item.ReplyToId = msg.ReplyToId;
                }

                return item;
            }
            catch (System.Exception ex)
            {
                // The failure is logged and rethrown, so callers see the original exception.
                logger.Error($"Convert message failed,exception:{ex.ToString()}");
                throw;
            }

        }

        /// <summary>
        /// Same field copy as Convert, plus poster mapping, mention rewriting and image shrinking.
        /// PostedById, Mentions and IsReply are not copied from the message here.
        /// </summary>
        public virtual ConversationItem PostConvert(Util.SlackOfflineAPI.Objects.MessageBase msg, bool isReply = false)
        {
            try
            {
                CommonConverter.TimeZone = tcServiceDescriptor.TimeZone;
                CommonConverter.DateTimeFormat = tcServiceDescriptor.DateTimeFormat;
                var rootMessage = (RootMessage)CommonConverter.Convert(false, msg, new TopicMessageMessageConverter(srcChat, targetService)).Extention;
                var item = GenerateItem(isReply);
                // Runs before the other fields. The PostedBy, PostedById and PostByType it sets
                // are not overwritten later in this method.
                HandleTabFromForSlack(msg, item);
                item.Id = msg.ClientMsgId;
                item.PostedTime = msg.Time.ToString("o");
                item.SrcLastEditedTime = msg.Time.ToString("o");
                item.SrcLastModifiedTime = msg.Time.ToString("o");
                item.ModifiedTime = msg.Time.ToString("o");

                item.SrcDeletedTime = rootMessage.DeletedDateTime;
                item.Body = rootMessage.Body.Content;
                item.IsDeleted = false;
                item.IsEdited = msg.Editor != null;
                item.Subject = rootMessage.Subject;
                item.Important = rootMessage.Importance ?? "";

                item.PostTimeTicks = msg.Time.Ticks.ToString();
                item.ModifyTimeTicks = msg.Time.Ticks.ToString();
                item.OriginalMessage = msg.Text;
                item.Size += rootMessage.GetSize();

                if (item.IsEdited)
                {
                    item.SrcLastEditedTime = msg.Editor.EditedTime.ToString("o");
                    item.SrcLastModifiedTime = msg.Editor.EditedTime.ToString("o");
                    item.ModifiedTime = msg.Editor.EditedTime.ToString("o");
                    item.ModifyTimeTicks = msg.Editor.EditedTime.Ticks.ToString();
                }
                // Hosted contents must be in place before ShrinkHostedContent runs at the end.
                item.HostedContents = rootMessage.HostedContents;

                if (msg is Util.SlackOfflineAPI.Objects.ThreadBroadcastMessage removeDupmsg)
                {
                    // For a broadcast, the root text is appended so that user ids mentioned in
                    // either text are resolved.
                    if (!string.IsNullOrEmpty(removeDupmsg.Root?.Text))
                    {
                        item.Body = HandleMentionUsers(item.Body, $"{msg.Text}{removeDupmsg.Root.Text}", rootMessage, item, null);
                    }
                    else
                    {
                        item.Body = HandleMentionUsers(item.Body, msg.Text, rootMessage, item, null);
                    }
                }
                else
                {
                    item.Body = HandleMentionUsers(item.Body, msg.Text, rootMessage, item, null);
                }

                foreach (var attachment in rootMessage.Attachments)
                {
                    item.Attachments.TryAdd(attachment.Id, attachment);
                }
                // Replies are always converted here, whatever isReply is.
                item.Replies = GetRepliesForHTMLBody(msg);
                var mentionCount = item.Replies.Count;
                if (mentionCount > 0)
                {
                    int count = 0;
                    // count pairs reply i with MessageReplies[i]. This holds because
                    // GetRepliesForHTMLBody adds exactly one item per reply in the same order.
                    foreach (var reply in item.Replies)
                    {
                        reply.Body = HandleMentionUsers(reply.Body, msg.MessageReplies[count].Text, rootMessage, item, reply);
                        mentionCount++;
                        count++;
                    }
                }

                // Shrinking runs last so it sees every hosted image of the item.
                ShrinkHostedContent(item);
                return item;
            }
            catch (System.Exception ex)
            {
                logger.Error($"Convert message failed,exception:{ex}");
                throw;
            }

        }

        /// <summary>
        /// Rewrites each &lt;at&gt; tag whose id matches a Slack user id found in messageText into
        /// a tag carrying the mapped name and a fresh numeric id. It also records a matching
        /// GraphMention. Mentions go on item when reply is null and on reply otherwise.
        /// </summary>
        public string HandleMentionUsers(string messageContent, string messageText, RootMessage conversation, ConversationTopic item, ConversationItem reply)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(messageContent);
            Dictionary<string, string> dict = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            // SelectNodes returns null when the body has no <at> tags, hence the null check below.
            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//at");
            List<GraphMention> graphMentions = new List<GraphMention>();
            foreach (var idStr in StringExtention.GetUserID(messageText))
            {
                var slackUser = new SlackUserUtility(this.sourceService).GetUser(idStr, null);
                var userResult = TCUserMappingHandler.Instance.GetSCMappedUser<Data.Wrapper.TeamChat.TCErrorCode>(this.sourceService.SlackChatService, slackUser.UserId);
                var name = slackUser.DisplayName;
                // A mapped display name beats the Slack one, and guests get a suffix, e.g. "Pat"
                // becomes "Pat (Guest)".
                if (userResult.Result != OperationResult.Fail && !string.IsNullOrEmpty(userResult.DataObject.DisplayName))
                {
                    name = userResult.DataObject.DisplayName;
                    if (userResult.DataObject.IsGuestUser())
                    {
                        name = $"{name} (Guest)";
                    }
                }
                if (nodes != null)
                {
                    foreach (HtmlNode node in nodes)
                    {
                        // The tag's id must equal the Slack id, ignoring case. A user with an
                        // empty name leaves the tag untouched.
                        if (string.Equals(node.Attributes["id"].Value, idStr, System.StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(name))
                        {
                            // The id is changed before OuterHtml is read, so the dictionary key
                            // matches the node as serialized later. With index 7, the key is the
                            // tag with id="7".
                            node.SetAttributeValue("id", this.index.ToString());
                            dict[node.OuterHtml] = HtmlTag.At(name, this.index.ToString()).ToString();

                            GraphMention mention = new GraphMention();
                            mention.Id = this.index;
                            mention.MentionText = name;
                            mention.Mentioned = new GraphIdentitySet();
                            mention.Mentioned.User = new GraphMessageIdentityForUser();
                            // When the mapped user has no id, a random GUID is used instead.
                            mention.Mentioned.User.Id = string.IsNullOrEmpty(userResult.DataObject.Id) ? System.Guid.NewGuid().ToString() : userResult.DataObject.Id;
                            mention.Mentioned.User.DisplayName = name;
                            mention.Mentioned.User.UserIdentityType = "aadUser";
                            conversation.Mentions.Add(mention);
                            graphMentions.Add(mention);
                        }
                    }
                }

                // The counter advances for every id found in the text, even when no tag matched,
                // so mention ids can skip numbers.
                this.index++;
            }

            // A topic gets the whole accumulated conversation.Mentions list; a reply gets only the
            // mentions found in this call.
            if (reply is null)
            {
                item.Mentions = conversation.Mentions;
            }
            else
            {
                reply.Mentions = graphMentions;
            }

            // Each recorded tag is replaced by string substitution on the serialized HTML, so
            // every occurrence of that tag text changes.
            string newContent = doc.DocumentNode.InnerHtml;
            foreach (string key in dict.Keys)
            {
                newContent = newContent.Replace(key, dict[key]);
            }
            return newContent;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Sums the decoded sizes of all inline images. If the total passes the limit, each image
        /// is replaced by a thumbnail. Invalid base64 throws, and that is logged and rethrown.
        /// </summary>
        private void ShrinkHostedContent(ConversationTopic item)
        {
            try
            {
                var graphHostedContents = item.HostedContents;
                long imagesSize = 0;
                foreach (var graphHostedContent in graphHostedContents)
                {
                    var bytes = System.Convert.FromBase64String(graphHostedContent.ContentBytes);
                    int length = bytes.Length;
                    imagesSize += length;
                }

                // total image in messages can not be larger than 2M
                if (imagesSize > 2097152)
                {
                    logger.Debug("RootMessage:" + item.Body + " total size is bigger than 2M.");
                    // 2097152 is 2 × 1024 × 1024. Once the sum passes it, every image is
                    // thumbnailed, not just enough of them to fit. The format comes from
                    // ContentType, e.g. "image/jpeg" gives "jpeg".
                    foreach (var graphHostedContent in graphHostedContents)
                    {
                        Image image = Wrapper.Teams.Common.ImageHelper.Base64StringToImage(graphHostedContent.ContentBytes);
                        logger.Debug($"Graph hosted content {graphHostedContent?.TemporaryId}. Original image width:{image.Width}, height:{image.Height}");
                        graphHostedContent.ContentBytes = ImageHelper.GetThumbnailBase64String(image, graphHostedContent.ContentType.Replace("image/", ""));
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error($"Failed to shrink hosted content, Error: {ex}");
                throw;
            }
        }
        private List<ConversationItem> GetRepliesForHTMLBody(Util.SlackOfflineAPI.Objects.MessageBase message)
        {
            List<ConversationItem> replies = new List<ConversationItem>();
            if (message.MessageReplies.Count > 0)
            {
                // One HTML converter is shared by all replies of this message.
                var converter = new GraphMessageToHtmlItem(srcChat, this.targetService, this.srcChat.Id);
                foreach (var messageBase in message.MessageReplies)
                {
                    // Each reply is first filled by Convert as a reply, then turned into an HTML
                    // item using isHTML.
                    replies.Add(converter.ConvertForSlack(Convert(messageBase, true), true, this.isHTML));
                }
            }
            return replies;
        }
        /// <summary>
        /// Sets the poster name, id and type on item, preferring the mapped target user over the
        /// Slack user.
        /// </summary>
        public virtual void HandleTabFromForSlack(Util.SlackOfflineAPI.Objects.MessageBase msg,
            ConversationTopic item)
        {
            // The export's user name is the default when no lookup below succeeds.
            item.PostedBy = msg.UserName;
            if (string.IsNullOrWhiteSpace(msg.UserId))
            {
                return;
            }

            var suu = new SlackUserUtility(this.sourceService);
            var slackUser = suu.GetUser(msg.UserId, null);
            // Without a Slack display name, the name falls back to FormerUser only if it is still
            // blank. PostedById and PostByType are left unset.
            if (string.IsNullOrWhiteSpace(slackUser?.DisplayName))
            {
                if (string.IsNullOrWhiteSpace(item.PostedBy))
                {
                    item.PostedBy = TCConstant.FormerUser;
                }

                return;
            }

            string postedBy = slackUser.DisplayName;
            string userId = slackUser.UserId;
            try
            {
                var userResult = TCUserMappingHandler.Instance.GetSCMappedUser<Data.Wrapper.TeamChat.TCErrorCode>(this.sourceService.SlackChatService, slackUser.UserId);
                if (userResult.Result != OperationResult.Fail)
                {
                    var user = userResult.DataObject;
                    // External users keep the Slack display name and Slack user id.
                    if (!user.IsExternalUser(TCUserMappingHandler.Instance))
                    {
                        postedBy = user.GetViewDisplayName(TCUserMappingHandler.Instance);
                        userId = user.Id;
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Mapping errors are only warned about, so the Slack name and id are kept.
                logger.Warn($"An error occurred while getting user mapping for user:{postedBy},Detail:{ex}");
            }

            item.PostedBy = postedBy;
            item.PostedById = userId;
            // The type is set to "aadUser" even when the id fell back to the Slack user id.
            item.PostByType = "aadUser";
        }
        #endregion

        #region Caculate OneDrive Share Url

        static RalmeNo.GCommon.AveLogger logger = new RalmeNo.GCommon.AveLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Characters replaced in a lowercased user principal name to form the personal segment of
        /// a OneDrive URL.
        /// </summary>
        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string>()
        {
            {"'","%27" },{"@","_" },{".","_" },
        };

        /// <summary>
        /// Matches the text between "/personal/" and the next "/Documents", without the slashes
        /// themselves.
        /// </summary>
        static string pattern = "(?<=/personal/).+?(?=/Documents)";

        static string GetPersonalPartUrl(string userPrincipalName)
        {
            string replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(a => { replaceUser = replaceUser.Replace(a.Key, a.Value); });
            return replaceUser;
        }

        /// <summary>
        /// E.g. ".../personal/old_name/Documents/a.txt" becomes
        /// ".../personal/jo_doe_example_org/Documents/a.txt". Every matching segment in the URL is
        /// replaced.
        /// </summary>
        static string GenerateOneDrive(string url, string userPrincipalName)
        {
            string replaceUser = GetPersonalPartUrl(userPrincipalName);
            return System.Text.RegularExpressions.Regex.Replace(url, pattern, replaceUser);
        }
        #endregion
    }
}
