/*
 * Converts Google Chat messages into HTML conversation items for the destination. Topics become
 * ConversationHtml and replies become ConversationReply, both using the destination descriptor's
 * time zone and date format. A reply that quotes a message gets the quoted item from the cache, or
 * a placeholder posted by the service account when the message is not cached. After the base link
 * handling, every replaced object rewrites the body. Each attachment with a ContentUrl becomes an
 * HTML link snippet in AttachmentLink, keyed by attachment id.
 */
using RalmeNo.GCommon.Utility;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;
using User = Util.Graph.User;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GoogleMessageToHTMLItem : GoogleMessageToConversation
    {
        public GoogleMessageToHTMLItem(GCSpace srcChat, TCService destTCService) : base(srcChat, destTCService)
        {

        }

        public override ConversationTopic GenerateItem(bool isReply = false)
        {
            if (isReply)
            {
                // isReply selects the reply item type; every other item is created as
                // ConversationHtml.
                return new ConversationReply(tcServiceDescriptor.TimeZone, tcServiceDescriptor.DateTimeFormat);
            }
            else
            {
                return new ConversationHtml(tcServiceDescriptor.TimeZone, tcServiceDescriptor.DateTimeFormat);
            }
        }

        protected override void ConstructPostReplySeparatelyBody(ConversationItem topic, GCMessage originalMessage)
        {
            // Only reply items with a quoted message id get a ReplyToMessage list.
            if(topic is ConversationReply conversationReply && !string.IsNullOrEmpty(originalMessage.QuotedMessageId))
            {
                var actualMessage = StandardTaskService.CacheManager.GetMessage(srcChat, originalMessage.QuotedMessageId);
                if (actualMessage != null)
                {
                    // The quoted message is converted and its body is replaced by
                    // TCConstant.GoogleReplyMessage.
                    var quotedItem = Convert(actualMessage, false);
                    quotedItem.Body = TCConstant.GoogleReplyMessage;
                    conversationReply.ReplyToMessage = new List<ConversationItem>() { quotedItem };
                }
                else
                {
                    var smcDescriptor = targetService.ServiceDescriptor.ParseObject<TCServiceDescriptor>();
                    var reply = new ConversationReply(smcDescriptor.TimeZone, smcDescriptor.DateTimeFormat)
                    {
                        Important = "",
                        PostedBy = targetService.Cache.ServiceAccount.DisplayName,
                        PostedById = targetService.Cache.ServiceAccount.Id,
                        Body = TCConstant.GoogleReplyVirtualMessage
                    };
                    conversationReply.ReplyToMessage = new List<ConversationItem>() { reply };
                    logger.Warn($"Can not get the message for reply, id:{originalMessage.QuotedMessageId}.");
                }
            }
        }

        public override void HandleLinks(GCMessage msg,ConversationTopic item, OperationResponse<User> userResult)
        {
            base.HandleLinks(msg,item, userResult);

            // Replacements are applied in list order, each one working on the body left by the
            // previous one.
            item.ReplacedObjects.ForEach(r =>
            {
                item.Body = r.Replace(item.Body);
            });
            return;
        }

        protected override void HandleTabAttachment(GCMessage msg, OperationResponse<User> senderResult, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            if (item is ConversationHtml conversationHtml)
            {
                // Only ConversationHtml items are processed here. Other item types skip the base
                // attachment handling too.
                base.HandleTabAttachment(msg, senderResult, item, needReplace);

                foreach (var attachItem in item.Attachments)
                {
                    var attachment = attachItem.Value;
                    try
                    {
                        if (!string.IsNullOrEmpty(attachment.ContentUrl))
                        {
                            var originalUrl = attachment.ContentUrl;
                            // The extension is the text after the last dot, so ".../report.pdf"
                            // gives "pdf". With no dot, LastIndexOf returns -1 and the whole URL
                            // is used.
                            var extension = originalUrl.Substring(originalUrl.LastIndexOf('.') + 1);
                            var toBeUsed = attachment.ContentUrl;
                            var encodedName = HttpUtility.HtmlEncode(attachment.Name);
                            // When the attachment's Id is a key of Attachments, a styled block is
                            // built. Otherwise a plain anchor points at the raw, HTML-encoded
                            // ContentUrl.
                            if (item.Attachments.ContainsKey(attachment.Id))
                            {
                                var iconUrl = ConversationFormatCommon.GetIconUrl(extension);
                                // The URL is passed through ReplaceManager and then HTML-encoded
                                // before it goes into the markup.
                                var fileUrl = HttpUtility.HtmlEncode(TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(originalUrl));
                                // With no icon for the extension, a text-only link block is used.
                                // Otherwise a table puts the icon next to the name.
                                if (string.IsNullOrEmpty(iconUrl))
                                {
                                    // The literal placeholders fileUrl and fileName in the
                                    // template are filled by string Replace.
                                    toBeUsed = "<br>" + "<div style=\"display: inline-flex;\"><a href = \"fileUrl\" target=\"_blank\" style=\"text-decoration: none;margin: 0px;font-size: 14px;font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif;color: rgb(0, 114, 198);padding-left: 5px;text-overflow: ellipsis;max-width: 80rem; white-space: nowrap;overflow: hidden;display: block;\">fileName</a></div>".Replace("fileUrl", fileUrl).Replace("fileName", encodedName);
                                }
                                else
                                {
                                    toBeUsed = "<br>" + "<div style=\"display: inline-flex;\"><table><tbody><tr><td><a href=\"fileUrl\" target=\"_blank\" style=\"text-decoration: none; margin: 0px; font-size: 14px; font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif; color: rgb(0, 114, 198);\"><img style=\"width: 20px;height: 20px;display: inline;\" src=\"IconUrl\" title=\"fileName\"></a></td><td><a href = \"fileUrl\" target=\"_blank\" style=\"text-decoration: none;margin: 0px;font-size: 14px;font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif;color: rgb(0, 114, 198);padding-left: 5px;text-overflow: ellipsis;max-width: 80rem; white-space: nowrap;overflow: hidden;display: block;\">fileName</a></td></tr></tbody></table></div>"
                                         .Replace("fileUrl", fileUrl).Replace("fileName", encodedName).Replace("IconUrl", HttpUtility.HtmlEncode(iconUrl));
                                }
                            }
                            else
                            {
                                toBeUsed = "<br> <a href=\"" + HttpUtility.HtmlEncode(toBeUsed) + "\">" + encodedName + "</a>";
                            }
                            conversationHtml.AttachmentLink.Add(attachment.Id, toBeUsed);

                        }
                        else
                        {
                            // Attachments without a ContentUrl get no link entry.
                            logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error affects only this attachment: it is logged with the attachment
                        // serialized, and the loop continues.
                        logger.Error($"Convert attach {JsonConvert.SerializeObject(attachment) } error {ex}");
                    }


                }
            }

        }
    }
}
