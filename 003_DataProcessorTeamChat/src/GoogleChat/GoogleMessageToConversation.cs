/*
 * Converts one Google Chat message into a Teams conversation item whose HTML body, mentions,
 * attachments and message reference follow the Graph chat message shape. Convert drives the flow.
 * It resolves the sender's user mapping first, turns the formatted text into HTML, then lets each
 * handler rewrite or append to the same item body in turn, and finally stamps ids and times.
 * Attachment and file-link URLs point at the destination OneDrive of the user who sent the
 * message, built by rewriting the personal segment of the chat user's drive URL. When such a URL
 * reaches the length limit the file name is truncated, and the shorter name is written back onto
 * the source attachment so later uses of it agree. Replies also get a reference attachment built
 * from the quoted message, which is read from the source cache.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.GoogleMigration.GSuite.Admin;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.Web;
using Util.ChatUtil;
using Util.Graph;

namespace Data.Processor.TeamChat.GoogleChat
{
    public partial class GoogleMessageToConversation : IMessageConvert<GCMessage, bool, ConversationItem>
    {
        protected static AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The lookbehind and lookahead make a match cover only the user segment between
        /// "/personal/" and "/Documents", so Regex.Replace swaps that segment and keeps both
        /// markers.
        /// </summary>
        private static readonly string pattern = @"(?<=/personal/).+?(?=/Documents)";
        /// <summary>
        /// Turns a lower-cased UPN into the OneDrive personal segment form. No replacement yields a
        /// character that another entry looks for, so the dictionary's enumeration order does not
        /// change the result.
        /// </summary>
        private static readonly Dictionary<string, string> oneDriveReplaceMapping = new Dictionary<string, string>() { { "'", "%27" }, { "@", "_" }, { ".", "_" } };

        protected TCService targetService;
        protected GCService sourceService;

        /// <summary>
        /// The "as" cast yields null when the target descriptor is of another type, and every
        /// member read through this property then throws.
        /// </summary>
        protected TCServiceDescriptor tcServiceDescriptor
        {
            get
            {
                return targetService.ServiceDescriptor as TCServiceDescriptor;
            }
        }

        /// <summary>
        /// The space whose cache is searched for quoted messages when a reply is built.
        /// </summary>
        protected readonly GCSpace srcChat;
        /// <summary>
        /// Next id for an &lt;at&gt; tag and its Graph mention. It is only ever incremented, so ids
        /// keep rising across every Convert call on this instance. For example, a message with two
        /// mentions gets 0 and 1, and the first mention in the next message gets 2.
        /// </summary>
        private int index;

        public GoogleMessageToConversation(GCSpace srcChat, TCService destTCService)
        {
            this.targetService = destTCService;
            // The source service comes from the space itself, so quoted-message lookups and
            // downloads go through the service that owns the space.
            this.sourceService = srcChat.GCService;
            this.srcChat = srcChat;
        }

        public virtual ConversationTopic GenerateItem(bool isReply = false)
        {
            // The base version ignores isReply. The item carries the destination time zone and
            // date-time format.
            return new ConversationTopic(tcServiceDescriptor.TimeZone, tcServiceDescriptor.DateTimeFormat);
        }

        public ConversationItem Convert(GCMessage msg, bool isReply = false)
        {
            try
            {
                Dictionary<string, string> needReplace = new Dictionary<string, string>();
                ConversationTopic item = GenerateItem(isReply);
                // Runs first so PostedBy/PostedById are set before the body is built. The sender's
                // mapped user is shared by the attachment and link handling, so both resolve URLs
                // against the sender's OneDrive.
                var userResult = HandleTabFrom(msg, item);
                // The Markdown-to-HTML body must exist before the handlers below, because they
                // search it for mention and link text. Each handler edits item.Body in place, so
                // their order decides what text the later ones see.
                item.Body = GenerateBody(msg);

                HandleMentionUsers(msg, item);
                HandleTabAttachment(msg, userResult, item, needReplace);
                HandleLinks(msg, item, userResult);
                HandleGifs(msg, item);

                // Cards are appended after link handling, so card titles and subtitles are never
                // scanned for link placeholders.
                HandleCards(msg, item);

                item.Id = msg.Id;
                item.PostedTime = msg.ChatLastPostTime.ToString("o");
                item.SrcLastEditedTime = msg.ChatLastEditTime.ToString("o");
                item.SrcLastModifiedTime = msg.ChatLastEditTime.ToString("o");
                item.ModifiedTime = msg.ChatLastEditTime.ToString("o");
                item.SrcDeletedTime = "";
                // Runs after every handler has appended its HTML, so the whole assembled body goes
                // through it.
                item.Body = HtmlExtension.AppendHtmlDiv(item.Body);
                item.IsDeleted = false;
                // Both strings use the round-trip "o" format with seven fractional-second digits.
                // Any difference between last post and last edit time, down to a single tick,
                // therefore marks the item as edited.
                item.IsEdited = item.PostedTime != item.SrcLastModifiedTime;
                item.Subject = "";
                item.Important = "";
                item.PostTimeTicks = msg.ChatLastPostTime.Ticks.ToString();
                item.ModifyTimeTicks = msg.ChatLastEditTime.Ticks.ToString();

                item.OriginalMessage = msg.FormattedText;
                if (item.IsEdited)
                {
                    item.SrcLastEditedTime = msg.ChatLastEditTime.ToString("o");
                    item.SrcLastModifiedTime = msg.ChatLastEditTime.ToString("o");
                    item.ModifiedTime = msg.ChatLastEditTime.ToString("o");
                    item.ModifyTimeTicks = msg.ChatLastEditTime.Ticks.ToString();
                }

                // Reply handling runs after the body has been passed through AppendHtmlDiv, so the
                // reference <attachment> tag is prepended in front of the processed body.
                if (isReply)
                {
                    ConstructPostReplySeparatelyBody(item, msg);
                }
                // Runs last so that it sees every hosted content added to the item.
                ShrinkHostedContent(item);
                return item;
            }
            catch (Exception ex)
            {
                // The full exception is logged and then rethrown, leaving the caller to decide
                // what happens to the message.
                logger.Error(string.Format("Convert message failed,exception:{0}", ex));
                throw;
            }
        }

        private void HandleCards(GCMessage msg, ConversationTopic conversation)
        {
            // A card's title and subtitle are separated by <br/> only when both are present. A
            // card with neither adds nothing, and nothing is placed between consecutive cards.
            foreach (Card card in msg.Cards)
            {
                if (card.Title.IsNotNullOrEmpty())
                {
                    conversation.Body += TCConstant.ConversationPostFormat.Google.CardTitleFormat.FormatWithV1(card.Title);
                }

                if (card.Title.IsNotNullOrEmpty() && card.SubTitle.IsNotNullOrEmpty())
                {
                    conversation.Body += "<br/>";
                }

                if (card.SubTitle.IsNotNullOrEmpty())
                {
                    conversation.Body += TCConstant.ConversationPostFormat.Google.CardSubTitleFormat.FormatWithV1(card.SubTitle);
                }
            }
        }

        /// <summary>
        /// Sums the decoded byte size of all hosted contents. Above 2097152 bytes (2 MiB), every
        /// item is replaced by a thumbnail, not just the largest. For example, three images of 800
        /// KiB total 2400 KiB, so all three shrink, including any small one. A content type of
        /// "image/png" reaches the thumbnail helper as "png".
        /// </summary>
        private void ShrinkHostedContent(ConversationTopic item)
        {
            try
            {
                var hostedContents = item.HostedContents;
                long totalSize = 0;
                foreach (var hostedContent in hostedContents)
                {
                    var contentLength = System.Convert.FromBase64String(hostedContent.ContentBytes).Length;
                    totalSize += contentLength;
                }

                if (totalSize > 2097152L)
                {
                    logger.Debug("RootMessage:" + item.Body + " total size is bigger than 2M.");
                    foreach (var hostedContent in hostedContents)
                    {
                        var image = ImageHelper.Base64StringToImage(hostedContent.ContentBytes);
                        logger.Debug(string.Format("Graph hosted content {0}. Original image width:{1}, height:{2}", hostedContent?.TemporaryId, image.Width, image.Height));

                        hostedContent.ContentBytes = ImageHelper.GetThumbnailBase64String(image, hostedContent.ContentType.Replace("image/", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to shrink hosted content, Error: {ex}");
                // Unlike the per-link and per-mention handlers, a failure here aborts the whole
                // conversion through Convert's rethrow.
                throw;
            }
        }

        public void HandleGifs(GCMessage msg, ConversationTopic item)
        {
            // Each GIF entry is formatted onto the end of the body in message order.
            msg.AttachedGifs.ForEach(a =>
            {
                item.Body += string.Format(TCConstant.ConversationPostFormat.GifFormat, a);
            });
        }

        public virtual void HandleLinks(GCMessage msg, ConversationTopic item, OperationResponse<User> userResult)
        {
            // Links resolve against the sender mapping from HandleTabFrom, and their replacement
            // records are collected in item.ReplacedObjects.
            item.Body = ReplaceLinks(item.Body, msg, item.ReplacedObjects, userResult);
        }

        /// <summary>
        /// First, the placeholder id of an unformatted link is swapped for its original text.
        /// Message links and attached-file links then add a replacement record, and a file link
        /// also gets a destination URL on the sender's OneDrive. With isInReply set, no anchor is
        /// added because the body is a plain-text preview of a quoted message.
        /// </summary>
        private string ReplaceLinks(string body, GCMessage msg, List<INeedReplacedObject> shouldReplaced, OperationResponse<User> userResult, bool isInReply = false)
        {
            foreach (var link in msg.Links)
            {
                var editText = link.OriginalText;
                if (!link.IsFormattedLink)
                {
                    // string.Replace swaps every occurrence, so a repeated placeholder is restored
                    // everywhere in the body.
                    body = body.Replace(link.Id, link.OriginalText);
                }
                try
                {
                    var newLink = string.Empty;
                    switch (link.Type)
                    {
                        case LinkType.MessageLink:
                            shouldReplaced.Add(new MessageLinkReplaceObject
                            {
                                ChatId = link.SpaceId,
                                Link = link.OriginalText,
                                MessageId = link.MessageId,
                                InMessageReference = isInReply
                            });
                            break;
                        case LinkType.AttachedFile:
                            // The attachment is matched by Drive file id. The callback writes a
                            // truncated name back onto it when the URL is too long.
                            var attachment = msg.Attachments?.FirstOrDefault(a => string.Equals(a.DriveFileId, link.DriveFileId));
                            newLink = PruneLongURL(userResult, ((GoogleUser)msg.Sender).PrimaryEmail, attachment?.Name_Mig, attachment?.UniqueId, (s) =>
                            {
                                UpdateChatAttachmentPruneName(attachment, s);
                            });
                            shouldReplaced.Add(new FileLinkReplaceObject
                            {
                                Link = link.OriginalText,
                                DestinationLink = newLink,
                                InMessageReference = isInReply
                            });
                            break;
                        default:
                            // Other link types skip the anchor wrapping below, so they stay as
                            // plain text once their placeholder is restored.
                            continue;
                    }

                    if (!link.IsFormattedLink && !isInReply)
                    {
                        // Both format arguments are the link's original text, and Replace wraps
                        // every occurrence of that text in the body.
                        body = body.Replace(editText, TCConstant.ConversationPostFormat.LinkFormat.FormatWithV1(editText, editText));
                    }
                }
                catch (Exception ex)
                {
                    // A failing link is logged and left as it stands, and the loop moves on to the
                    // next link.
                    logger.Warn($"An error occurred while setting the link:{editText} ,Detail:{ex}");
                }
            }

            return body;
        }

        /// <summary>
        /// Each mention of a mapped internal user becomes a numbered &lt;at&gt; tag with a matching
        /// Graph mention. Former users, failed mappings and external users keep their name as
        /// plain text, as in HandleMentionUsersInReply.
        /// </summary>
        private void HandleMentionUsers(GCMessage msg, ConversationTopic item)
        {
            if (msg.Mentions.IsNullOrEmpty())
            {
                return;
            }
            foreach (var mention in msg.Mentions)
            {
                try
                {
                    if (mention.User != null)
                    {
                        // The mapping is looked up by source user id. A failed or external mapping
                        // falls through to the plain-text replacement below.
                        var mappingResult = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(mention.User.Id);
                        if (mappingResult.Result != OperationResult.Failed && !mappingResult.DataObject.IsExternalUser((UserMappingHandler)TCUserMappingHandler.Instance))
                        {
                            var mentionName = mappingResult.DataObject.GetViewDisplayName((UserMappingHandler)TCUserMappingHandler.Instance);
                            if (!string.IsNullOrEmpty(mentionName))
                            {
                                // ReplaceFirst consumes one occurrence per mention, so two
                                // mentions with the same text map onto successive occurrences in
                                // order. The name is HTML-encoded inside the tag, while
                                // MentionText keeps it raw.
                                item.Body = item.Body.ReplaceFirst(mention.OriginMentionTextWithDisplayName, $"<at id=\"{this.index}\">{HttpUtility.HtmlEncode(mentionName)}</at>");
                                item.Mentions.Add(new GraphMention
                                {
                                    Id = this.index,
                                    MentionText = mentionName,
                                    Mentioned = new GraphIdentitySet
                                    {
                                        User = new GraphMessageIdentityForUser
                                        {
                                            Id = mappingResult.DataObject.Id,
                                            DisplayName = mentionName,
                                            UserIdentityType = "aadUser"
                                        }
                                    }
                                });
                                // The increment comes after the Graph mention is added, so the tag
                                // id and the mention id stay equal.
                                this.index++;
                                continue;
                            }
                        }
                    }

                    // Reached for former users (null User), failed or external mappings, and
                    // mapped users with an empty display name.
                    item.Body = item.Body.ReplaceFirst(mention.OriginMentionTextWithDisplayName, mention.OriginMentionTextWithoutAt);
                }
                catch (Exception ex)
                {
                    // An error leaves this mention's text unchanged, and the loop moves on to the
                    // next mention.
                    logger.Warn($"An error occurred while setting the mention user:{mention.User?.DisplayName} in msg {msg.UniqueId},Detail:{ex}");
                }
            }
        }

        /// <summary>
        /// Plain-text counterpart used for quoted-message previews. A mapped internal user becomes
        /// the destination display name with no &lt;at&gt; tag, and any other mention becomes
        /// OriginMentionTextWithoutAt. When msg is null or has no mentions, the input string comes
        /// back unchanged.
        /// </summary>
        public string HandleMentionUsersInReply(GCMessage msg, string previewString)
        {
            if (msg == null || msg.Mentions.IsNullOrEmpty())
            {
                return previewString;
            }
            foreach (var mention in msg.Mentions)
            {
                // Feeds the warning below; a null User is treated as a former user and never
                // looked up.
                var mentionName = mention.User?.DisplayName ?? TCConstant.FormerUser;

                bool isFormerUser = mention.User == null;
                try
                {
                    if (!isFormerUser)
                    {
                        var mappingResult = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(mention.User.Id);
                        if (mappingResult.Result != OperationResult.Failed && !mappingResult.DataObject.IsExternalUser((UserMappingHandler)TCUserMappingHandler.Instance))
                        {
                            mentionName = mappingResult.DataObject.GetViewDisplayName((UserMappingHandler)TCUserMappingHandler.Instance);
                            if (!string.IsNullOrEmpty(mentionName))
                            {
                                previewString = previewString.ReplaceFirst(mention.OriginMentionTextWithDisplayName, mentionName);
                                continue;
                            }
                        }
                    }

                    previewString = previewString.ReplaceFirst(mention.OriginMentionTextWithDisplayName, mention.OriginMentionTextWithoutAt);
                }
                catch (Exception ex)
                {
                    logger.Warn($"An error occurred while setting the mention user in reply:{mentionName} in msg {msg.UniqueId},Detail:{ex}");
                }
            }
            return previewString;
        }

        /// <summary>
        /// Does nothing unless the message quotes another one. The prepended &lt;attachment&gt; tag
        /// uses the quoted message id, which is also the key under which the reference attachment
        /// is stored. The preview defaults to GoogleReplyVirtualMessage and the author defaults to
        /// the service account; both defaults are kept when the quoted message is not cached.
        /// </summary>
        protected virtual void ConstructPostReplySeparatelyBody(ConversationItem topic, GCMessage originalMessage)
        {
            if (!string.IsNullOrEmpty(originalMessage.QuotedMessageId))
            {
                topic.ReplaceIds.Add(originalMessage.QuotedMessageId);
                topic.Body = string.Format(@"<attachment id=""{0}""></attachment>", originalMessage.QuotedMessageId) + topic.Body;
                string quotedMessagePlainText = TCConstant.GoogleReplyVirtualMessage;
                string authorUserId = targetService.Cache.ServiceAccount.Id;
                string authorDisplayName = targetService.Cache.ServiceAccount.DisplayName;
                try
                {
                    var quotedMessage = sourceService.CacheManager.GetMessage(srcChat, originalMessage.QuotedMessageId);
                    if (quotedMessage != null)
                    {
                        quotedMessagePlainText = quotedMessage.PlainText;
                        // The quoted sender's own mapping serves both as the author and for the
                        // file-link URLs, so those links point at the quoted sender's OneDrive.
                        // Only a successful internal mapping replaces the service-account author.
                        var userResult = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(((GoogleUser)quotedMessage.Sender).Id);
                        if (userResult.Result != OperationResult.Failed
                             && !userResult.DataObject.IsExternalUser((UserMappingHandler)TCUserMappingHandler.Instance))
                        {
                            authorDisplayName = userResult.DataObject.DisplayName;
                            authorUserId = userResult.DataObject.Id;
                        }

                        if (quotedMessage.Links.IsNotNullOrEmpty())
                        {
                            // With isInReply true, placeholders are restored and records are added
                            // with InMessageReference set, but no anchors enter the plain preview.
                            quotedMessagePlainText = ReplaceLinks(quotedMessagePlainText, quotedMessage, topic.ReplacedObjects, userResult, true);
                        }

                        if (quotedMessage.Mentions.IsNotNullOrEmpty())
                        {
                            quotedMessagePlainText = this.HandleMentionUsersInReply(quotedMessage, quotedMessagePlainText);
                        }

                        // Attachment names and GIF markers follow the preview text, joined by
                        // single spaces. For example, "see this" with one file and one GIF becomes
                        // the text, the file entry and the GIF marker in that order. Trim drops
                        // the leading space when the text is empty.
                        List<string> toAppend = new List<string>();
                        if (quotedMessage.Attachments.IsNotNullOrEmpty())
                        {
                            quotedMessage.Attachments.ForEach(a =>
                            {
                                toAppend.Add(TCConstant.ConversationPostFormat.FileInReplyFormat.FormatWithV1(a.Name_Mig_WithoutId));
                            });
                        }

                        if (quotedMessage.AttachedGifs.IsNotNullOrEmpty())
                        {
                            quotedMessage.AttachedGifs.ForEach(g =>
                            {
                                toAppend.Add(TCConstant.ConversationPostFormat.GifInReplyFormat);
                            });
                        }

                        if (toAppend.Any())
                        {
                            toAppend.Insert(0, quotedMessagePlainText);
                            quotedMessagePlainText = string.Join(" ", toAppend).Trim();
                        }
                    }
                    else
                    {
                        quotedMessagePlainText = TCConstant.GoogleReplyVirtualMessage;
                    }
                }
                catch (Exception e)
                {
                    // A failure here keeps whatever preview text and author were set before it,
                    // possibly only partly processed.
                    logger.Error("Can not get the preview message with message id:{0}.Reason:{1}.", originalMessage.QuotedMessageId, e.ToString());
                }

                var quotedMessageContent = new ReplyMessageContentBody
                {
                    MessageId = originalMessage.QuotedMessageId,
                    MessagePreview = quotedMessagePlainText,
                    MessageSender = new GraphIdentitySet
                    {
                        User = new GraphMessageIdentityForUser
                        {
                            Id = authorUserId,
                            UserIdentityType = "aadUser",
                            DisplayName = authorDisplayName
                        }
                    }
                };

                // Content carries the serialized reference body, and Name repeats the preview
                // text.
                GraphMessageAttachment graphMsgAttachment = new GraphMessageAttachment
                {
                    Id = originalMessage.QuotedMessageId,
                    ContentType = "messageReference",
                    Content = JsonConvert.SerializeObject(quotedMessageContent),
                    Name = quotedMessagePlainText
                };

                topic.ReplacedObjects.Add(new ReferenceMessageReplaceObject
                {
                    AttachmentId = originalMessage.QuotedMessageId
                });

                // Indexer assignment replaces an existing entry with the same id instead of
                // throwing.
                topic.Attachments[originalMessage.QuotedMessageId] = graphMsgAttachment;
            }
        }

        /// <summary>
        /// Each attachment becomes a reference attachment whose id is a GUID hashed from UniqueId.
        /// The same file therefore always gets the same id, and ContainsKey drops duplicates.
        /// ContentUrl is computed before Name is read, so a truncation callback that shortens
        /// Name_Mig_WithoutId is already reflected in Name. An attachment with an empty name adds
        /// nothing.
        /// </summary>
        protected virtual void HandleTabAttachment(GCMessage msg, OperationResponse<User> userResult, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            foreach (ChatAttachment attachment in msg.Attachments)
            {
                Guid guid = HashCodeHelper.StringHash(attachment.UniqueId);
                GraphMessageAttachment graphMsgAttachment = new GraphMessageAttachment
                {
                    Id = guid.ToString("D"),
                    ContentType = "reference",
                    ThumbnaiUrl = attachment.UniqueId,
                    ContentUrl = PruneLongURL(userResult, ((GoogleUser)msg.Sender).PrimaryEmail, attachment.GetNameForGraphAttachment(attachment.Name_Mig), attachment.UniqueId, (s) =>
                    {
                        UpdateChatAttachmentPruneName(attachment, s);
                    }),
                };
                graphMsgAttachment.Name = attachment.GetNameForGraphAttachment(attachment.Name_Mig_WithoutId);
                if (!string.IsNullOrEmpty(graphMsgAttachment.Name))
                {
                    // A name without a dot becomes a plain anchor to its OneDrive URL when
                    // ChangeAttachmentAsLink is set, instead of an attachment card.
                    if (!graphMsgAttachment.Name.Contains(".") && tcServiceDescriptor.ChangeAttachmentAsLink)
                    {
                        if (tcServiceDescriptor.ChangeAttachmentAsLink)
                        {
                            item.Body += string.Format(@"<div><a href=""{0}"" title=""{0}"" target=""_blank"" rel=""noreferrer noopener"" tabindex=""-1"">{1}</a></div>",
                                graphMsgAttachment.ContentUrl, graphMsgAttachment.Name);
                        }
                        else
                        {
                            if (!item.Attachments.ContainsKey(graphMsgAttachment.Id))
                            {
                                item.Attachments[graphMsgAttachment?.Id] = graphMsgAttachment;
                                item.Body = item.Body + @"<attachment id=""" + graphMsgAttachment.Id + @"""></attachment>";
                            }
                        }
                        continue;
                    }
                    // Otherwise the attachment is registered and an <attachment> tag with the same
                    // id is appended to the body.
                    if (!item.Attachments.ContainsKey(graphMsgAttachment.Id))
                    {
                        item.Attachments[graphMsgAttachment?.Id] = graphMsgAttachment;
                        item.Body = item.Body + @"<attachment id=""" + graphMsgAttachment.Id + @"""></attachment>";
                    }
                }
            }
        }

        /// <summary>
        /// Tries to embed the image as hosted content, referenced in the image markup by a
        /// lower-case GUID without hyphens. If the download or conversion throws, the error is
        /// logged and a link to the file's OneDrive URL is appended instead. Hosted contents added
        /// here count toward the 2 MiB check in ShrinkHostedContent.
        /// </summary>
        protected virtual void HandleHostContent(ChatAttachment imageFile, OperationResponse<User> userResult, ConversationTopic item, string upn)
        {
            string guid = Guid.NewGuid().ToString().ToLowerInvariant().Replace("-", "");

            (double width, double height) = ImageHelper.GetSuitableSize(364, 205);

            string previewBodyStr = string.Empty;

            GraphHostedContent hostedContent = null;

            try
            {
                hostedContent = ConvertFileToHostedContent(guid, imageFile, userResult, upn);
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Error when handle preview contents {0}. Detail:{1}", imageFile, e));
            }

            if (hostedContent != null)
            {
                previewBodyStr = string.Format(TCConstant.ConversationPostFormat.ImageBodyFormat, guid, height, width, imageFile.Name_Mig);
                item.HostedContents.Add(hostedContent);
                item.Body = item.Body + "<div>" + previewBodyStr + "</div>";
            }
            else
            {
                string sharepointUrl = PruneLongURL(userResult, upn, imageFile.Name_Mig, imageFile.UniqueId, (s) =>
                {
                    UpdateChatAttachmentPruneName(imageFile, s);
                });

                previewBodyStr = string.Format(@"<div><a href=""{0}"" title=""{0}"" target=""_blank"" rel=""noreferrer noopener"" tabindex=""-1"">{1}</a></div>", sharepointUrl, imageFile.Name_Mig);
                item.Body = item.Body + previewBodyStr;
            }
        }

        /// <summary>
        /// Downloads the whole file into memory and base64-encodes it. The content type is chosen
        /// in this order: PreviewContentType if set, then ContentType if it is in the previewable
        /// list, otherwise the default. SPUrl gets the same pruned OneDrive URL built elsewhere.
        /// </summary>
        private GraphHostedContent ConvertFileToHostedContent(string guid, ChatAttachment imageFile, OperationResponse<User> userResult, string upn)
        {
            string base64Str = "";
            using (var stream = sourceService.DownloadAttachments(imageFile))
            {
                base64Str = System.Convert.ToBase64String(stream.ParseObject<MemoryStream>().ToArray());
            }

            var hostedContent = new GraphHostedContent
            {
                TemporaryId = guid,
                ContentBytes = base64Str,
                SPUrl = PruneLongURL(userResult, upn, imageFile.Name_Mig, imageFile.UniqueId, (s) =>
                {
                    UpdateChatAttachmentPruneName(imageFile, s);
                })
            };

            if (!string.IsNullOrEmpty(imageFile.PreviewContentType))
            {
                hostedContent.ContentType = imageFile.PreviewContentType;
            }
            else if (TCConstant.ConversationPostFormat.PreviewAbleImageContentTypes.Contains(imageFile.ContentType))
            {
                hostedContent.ContentType = imageFile.ContentType;
            }
            else
            {
                hostedContent.ContentType = TCConstant.ConversationPostFormat.DefaultPreviewImageContentType;
            }

            return hostedContent;
        }

        /// <summary>
        /// Uses only the length difference between the current name and prunedName, cutting that
        /// many characters just before the last "(UniqueId)" marker. For example, Name_Mig
        /// "longname(42).pdf" (16 chars) with a 12-char pruned name gives pruneLength 4 and the
        /// marker at index 8. Name_Mig then becomes "long(42).pdf" and Name_Mig_WithoutId becomes
        /// "long.pdf".
        /// </summary>
        private void UpdateChatAttachmentPruneName(ChatAttachment attachment, string prunedName)
        {
            if (prunedName.IsNullOrEmpty() || attachment.Name_Mig.IsNullOrEmpty())
            {
                return;
            }
            string idStr = $"({attachment.UniqueId})";
            var holderLastIndex = attachment.Name_Mig.LastIndexOf(idStr);
            int pruneLength = attachment.Name_Mig.Length - prunedName.Length;
            var orginal = attachment.Name_Mig;
            attachment.Name_Mig = orginal.Substring(0, holderLastIndex - pruneLength) + orginal.Substring(holderLastIndex);
            attachment.Name_Mig_WithoutId = orginal.Substring(0, holderLastIndex - pruneLength) + orginal.Substring(holderLastIndex + idStr.Length);
        }

        /// <summary>
        /// Builds the OneDrive URL for a file. When that URL is at least MaxOneDriveUrlLength long
        /// and TruncateLongFileName is on, FileNameManager shortens the name, keeping the "(id)"
        /// part, and nameSetter receives it. The last path segment is then replaced with the
        /// URL-encoded final name.
        /// </summary>
        private string PruneLongURL(OperationResponse<User> userResult, string sourceMail, string attachmentName, string attachmentId, Action<string> nameSetter)
        {
            var (url, spCollUrl) = GetAttachmentSPURL(userResult, sourceMail, attachmentName);

            string finalName = attachmentName;
            if (spCollUrl.Length >= TCConstant.MaxOneDriveUrlLength && tcServiceDescriptor.TruncateLongFileName)
            {
                string parenthesesId = "(" + attachmentId + ")";
                finalName = FileNameManager.Instance.EscapeLongPath(spCollUrl, parenthesesId);
                nameSetter(finalName);
            }

            // HttpUtility.UrlEncode writes spaces as "+", so they are turned into %20 for the
            // path. For example, "my file.pdf" ends as "my%20file.pdf".
            url = url.Substring(0, url.LastIndexOf('/')).Trim('/') + "/" + HttpUtility.UrlEncode(finalName).Replace("+", "%20");
            return url;
        }

        /// <summary>
        /// An attachment lives in the archived chat files folder of its sender's OneDrive: that of
        /// the sender's mapped destination user. The second value is the URL measured against the
        /// length limit.
        /// </summary>
        private (string, string) GetAttachmentSPURL(OperationResponse<User> userResult, string sourceMail, string attachmentName)
        {
            // Starts from the chat user's drive, which is kept when the mapping failed or has no
            // UPN.
            var url = targetService.Cache.ChatUser.UserDrive.WebUrl + "/" + TCConstant.ArchivedChatFileFolder + "/" + attachmentName;
            var destinationUpn = userResult?.DataObject?.UserPrincipalName;
            if (userResult.Result != OperationResult.Failed && !string.IsNullOrEmpty(destinationUpn))
            {
                // The domain passed on is the part of the destination UPN after '@'.
                url = GenerateOneDrive(url, destinationUpn, destinationUpn.Substring(destinationUpn.IndexOf('@') + 1));
            }
            // Both tuple values are the same URL; the second is the one PruneLongURL compares
            // against the length limit.
            return (url, url);
        }

        private string GenerateOneDrive(string url, string userPrincipalName, string finalDomain)
        {
            if (url.ToLower().Contains(GetPersonalPartUrl(targetService.Cache.ChatUser.User.UserPrincipalName).ToLower())
                || !string.Equals(userPrincipalName, targetService.Cache.ChatUser.User.UserPrincipalName, StringComparison.OrdinalIgnoreCase))
            {
                var newOneDriveUrl = userPrincipalName.ReplaceDomain(finalDomain);
                var personalPartUrl = GetPersonalPartUrl(newOneDriveUrl);
                return Regex.Replace(url, pattern, personalPartUrl);
            }
            return url;
        }

        private string GetPersonalPartUrl(string userPrincipalName)
        {
            string replaceUser = userPrincipalName.ToLower();
            oneDriveReplaceMapping.ForEachChat(a =>
            {
                replaceUser = replaceUser.Replace(a.Key, a.Value);
            });
            return replaceUser;
        }

        private OperationResponse<User> HandleTabFrom(GCMessage msg, ConversationTopic item)
        {
            // An unnamed bot sender returns before the try, so the finally block never runs:
            // PostedBy is FormerApp and PostedById stays unset.
            string worker = ((GoogleUser)msg.Sender).DisplayName;
            string workerId = ((GoogleUser)msg.Sender).Id;
            if (string.IsNullOrEmpty(((GoogleUser)msg.Sender).DisplayName))
            {
                worker = TCConstant.FormerUser;
                if (msg.Sender.IsBot)
                {
                    item.PostedBy = TCConstant.FormerApp;
                    return new OperationResponse<User>(new User(), ErrorCodeCenter.SourceUserNotFound);
                }
            }

            // On every other path, finally sets the author fields. A mapped internal user gives
            // the destination name and id. A failed mapping or an exception gives the source name,
            // or FormerUser, with the source id and a failed response. An external user keeps the
            // source name and id, but the mapping result is still returned, so its UPN is used for
            // file URLs.
            try
            {
                var result = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(workerId);
                if (result.Result == OperationResult.Failed)
                {
                    return new OperationResponse<User>(new User(), ErrorCodeCenter.SourceUserNotFound);
                }

                if (!result.DataObject.IsExternalUser((UserMappingHandler)TCUserMappingHandler.Instance))
                {
                    worker = result.DataObject.GetViewDisplayName((UserMappingHandler)TCUserMappingHandler.Instance);
                    workerId = result.DataObject.Id;
                }
                return result;
            }
            catch (Exception ex)
            {
                logger.Warn($"An error occurred while getting user mapping for user:{worker},Detail:{ex}");
                return new OperationResponse<User>(new User(), ErrorCodeCenter.SourceUserNotFound);
            }
            finally
            {
                item.PostedBy = worker;
                item.PostedById = workerId;
                item.PostByType = "aadUser";
            }
        }

        private string GenerateBody(GCMessage msg)
        {
            // A null result becomes an empty string, so the handlers can call Replace and
            // ReplaceFirst on the body.
            return GoogleMarkdown.Instance().ToHtml(msg.FormattedText) ?? "";
        }
    }
}
