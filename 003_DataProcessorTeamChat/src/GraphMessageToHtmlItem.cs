/*
 * Turns Graph chat messages into HTML conversation items, rendering each message attachment as an
 * HTML fragment stored in the item's ConversationHtml AttachmentLink map, keyed by attachment id.
 * GenerateItem picks the item type. HandleAttachment, or its near copy
 * HandleTabAttachmentForSlack, runs the base handling first and then renders file references,
 * adaptive cards and other card JSON by content type. Reference attachments whose ids are not 36
 * characters long get no map entry; their placeholder tag in the shared HtmlDocument is rewritten
 * as plain text instead. The Slack-facing methods copy hosted images, build the quoted message for
 * replies from the Slack message cache or a placeholder, and wrap reply HTML for a root message.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.Wrapper.Common;
using Data.Processor.TeamChat.Slack;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using HtmlAgilityPack;
using Util.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat
{
    public class GraphMessageToHtmlItem : GraphMessageToConversation
    {
        /// <summary>
        /// Destination chat service used for reply placeholders and message references; only the
        /// SCChat and GCSpace constructors assign it, so it stays null when the TCChat constructor
        /// is used.
        /// </summary>
        private readonly TCService targetService;
        /// <summary>
        /// Service of the source container, taken by casting the source chat; the TCChat
        /// constructor leaves it null.
        /// </summary>
        private DataService sourceService;
        public GraphMessageToHtmlItem(TCChat srcChat, TCService destTCService, string dstChatId) : base(srcChat, destTCService, dstChatId)
        {
        }

        /// <summary>
        /// srcChat must be an SCContainer at run time, otherwise the cast below throws
        /// InvalidCastException; the GCSpace constructor has the same rule for GCContainer.
        /// </summary>
        public GraphMessageToHtmlItem(SCChat srcChat, TCService destTCService, string dstChatId) : base(srcChat, destTCService, dstChatId)
        {
            sourceService = ((SCContainer)srcChat).SCService;
            targetService = destTCService;
        }
        public GraphMessageToHtmlItem(GCSpace srcChat, TCService destTCService, string dstChatId) : base(srcChat, destTCService, dstChatId)
        {
            sourceService = ((GCContainer)srcChat).GCService;
            targetService = destTCService;
        }
        /// <summary>
        /// Replies get a ConversationReply and everything else a ConversationHtml, both formatted
        /// with the destination descriptor's time zone and date-time format; HandleAttachment later
        /// parses the item as ConversationHtml to fill its AttachmentLink.
        /// </summary>
        public override ConversationTopic GenerateItem(bool isReply = false)
        {
            if (isReply)
            {
                return new ConversationReply(tcServiceDescriptor.TimeZone, tcServiceDescriptor.DateTimeFormat);
            }
            return new ConversationHtml(tcServiceDescriptor.TimeZone, tcServiceDescriptor.DateTimeFormat);
        }
        /// <summary>
        /// One logger shared by all instances, named after this class through reflection.
        /// </summary>
        private static AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static string HtmlText(string value)
        {
            return WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Renders each attachment of the message into an HTML string in the item's AttachmentLink.
        /// The base handling runs first. Attachments with no id, or with an id already mapped, are
        /// skipped, so a repeated attachment keeps its first rendering.
        /// </summary>
        public override void HandleAttachment(GraphMessage conversation, HtmlDocument htmlDoc, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            // Parsed before the base handling runs; this one object receives every rendering added
            // in the loop below.
            ConversationHtml conversationHtml = item.ParseObject<ConversationHtml>();
            base.HandleAttachment(conversation, htmlDoc, item, needReplace);
            foreach (GraphMessageAttachment attachment in conversation.Attachments)
            {
                if (!string.IsNullOrEmpty(attachment.Id)&& !conversationHtml.AttachmentLink.ContainsKey(attachment.Id))
                {
                    // Each attachment has its own try block: any failure, such as malformed card
                    // JSON, is logged with the serialized attachment and the loop moves to the
                    // next one.
                    try
                    {
                        // Reference attachments whose id is not 36 characters long get no link;
                        // their placeholder is swapped for the encoded name. The match is on the
                        // exact text <attachment id="..."></attachment>, and LoadHtml reparses the
                        // whole document, so nodes taken from htmlDoc earlier no longer belong to
                        // its tree.
                        if(attachment.ContentType.Equals(TCConstant.ReferenceContentType) && attachment.Id.Length != 36 )
                        {
                            logger.Debug("Skip current attachment since it's not a sharepoint file:" + attachment.ContentUrl);
                            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace($"<attachment id=\"{attachment.Id}\"></attachment>", "<span>" + HtmlText(attachment.Name) + "</span>"));
                            continue;
                        }
                        switch (attachment.ContentType)
                        {
                            case TCConstant.ReferenceContentType:
                                if (string.IsNullOrEmpty(attachment.ContentUrl))
                                {
                                    logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                    continue;
                                }
                                // The extension is the text after the last dot, e.g.
                                // .../Budget.xlsx gives xlsx; with no dot, LastIndexOf returns -1
                                // and the whole URL becomes fileType.
                                string fileType = attachment.ContentUrl.Substring(attachment.ContentUrl.LastIndexOf('.') + 1);
                                string fileLink = attachment.ContentUrl;
                                // When the item already tracks this attachment id, the link uses
                                // the URL rewritten by ReplaceManager with replaceMapping and a
                                // styled template; otherwise it is a bare anchor to the original
                                // ContentUrl.
                                if (item.Attachments.ContainsKey(attachment.Id))
                                {
                                    var iconUrl = ConversationFormatCommon.GetIconUrl(fileType);
                                    var fileUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(fileLink, replaceMapping);
                                    // With no icon for the extension the preview template is used.
                                    // Both templates hold literal fileUrl, fileName and IconUrl
                                    // tokens, replaced by plain string replacement in that order.
                                    if (string.IsNullOrEmpty(iconUrl))
                                    {
                                        fileLink = TCConstant.HtmlFilePreview.Replace("fileUrl", HtmlText(fileUrl)).Replace("fileName", HtmlText(attachment.Name));
                                    }
                                    else
                                    {
                                        fileLink = TCConstant.HtmlFileLink.Replace("fileUrl", HtmlText(fileUrl)).Replace("fileName", HtmlText(attachment.Name)).Replace("IconUrl", iconUrl);
                                    }
                                }
                                else
                                {
                                    fileLink = "<br> <a href=\"" + HtmlText(fileLink) + "\">" + HtmlText(attachment.Name) + "</a>";
                                }
                                conversationHtml.AttachmentLink.Add(attachment.Id, fileLink);
                                break;
                            case TCConstant.AdaptiveCardContentType:
                                if (string.IsNullOrEmpty(attachment.Content))
                                {
                                    logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                    continue;
                                }
                                // Deserialization errors go to the catch below; a card with a null
                                // or empty body adds no entry.
                                AdaptiveCardContentBody adaptiveCard = JsonConvert.DeserializeObject<AdaptiveCardContentBody>(attachment.Content);
                                if (adaptiveCard == null || adaptiveCard.Body == null || adaptiveCard.Body.Count <= 0)
                                {
                                    continue;
                                }
                                StringBuilder adaptiveCardBuilder = new StringBuilder();
                                // Column items show Text, or AltText when Text is empty. Size
                                // exactly "medium" (case-sensitive) gives 14px and anything else
                                // 12px; e.g. empty Text, AltText Logo and size Large yield one
                                // 12px div with Logo.
                                foreach (var cardItem in adaptiveCard.Body)
                                {
                                    if (cardItem.Columns != null)
                                    {
                                        foreach (var column in cardItem.Columns)
                                        {
                                            if (column.Items != null)
                                            {
                                                foreach (var itemColumn in column.Items)
                                                {
                                                    string textContent =
                                                        !string.IsNullOrEmpty(itemColumn.Text)
                                                        ? itemColumn.Text
                                                        : itemColumn.AltText;
                                                    if (!string.IsNullOrEmpty(textContent))
                                                    {
                                                        if (!string.IsNullOrEmpty(itemColumn.Size) && itemColumn.Size.Equals("medium"))
                                                        {
                                                            adaptiveCardBuilder.Append("<div style=\"font-size:14px;line-height:18.62px;text-align: left\">" + HtmlText(textContent) + "</div>");
                                                        }
                                                        else
                                                        {
                                                            adaptiveCardBuilder.Append("<div style=\"font-size:12px;line-height:18.62px;text-align: left\">" + HtmlText(textContent) + "</div>");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (cardItem.Items != null)
                                    {
                                        // A sub-item with choices outputs only its non-empty
                                        // choice titles at 12px, and its own Text is dropped; only
                                        // sub-items without choices show Text at 14px.
                                        foreach (var subItem in cardItem.Items)
                                        {
                                            if (subItem.Choices != null)
                                            {
                                                foreach (var choice in subItem.Choices)
                                                {
                                                    if (!string.IsNullOrEmpty(choice.Title))
                                                    {
                                                        adaptiveCardBuilder.Append("<div style=\"font-size:12px;line-height:18.62px;text-align: left\">" + HtmlText(choice.Title) + "</div>");
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(subItem.Text))
                                            {
                                                adaptiveCardBuilder.Append("<div style=\"font-size:14px;line-height:18.62px;text-align: left\">" + HtmlText(subItem.Text) + "</div>");
                                            }
                                        }
                                    }
                                }
                                // An empty string is stored when no element had text, so the id
                                // still counts as handled on later passes.
                                conversationHtml.AttachmentLink.Add(attachment.Id, adaptiveCardBuilder.ToString());
                                break;
                            default:
                                if (string.IsNullOrEmpty(attachment.Content))
                                {
                                    logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                    continue;
                                }
                                // Any other content type is read as a generic card with title,
                                // subtitle, text and sections.
                                AttachmentContentBody content = JsonConvert.DeserializeObject<AttachmentContentBody>(attachment.Content);
                                if (content == null)
                                {
                                    logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                    continue;
                                }
                                // Sections are joined with <br> between them but not after the
                                // last, so three sections give s1<br>s2<br>s3. The join follows
                                // existing Text after another <br>, or becomes the Text when it
                                // was empty.
                                if (content.Sections != null && content.Sections.Count() > 0)
                                {
                                    StringBuilder htlmBuilder = new StringBuilder();
                                    for (int i = 0; i < content.Sections.Count; i++)
                                    {
                                        if (i != content.Sections.Count - 1)
                                        {
                                            htlmBuilder.Append(content.Sections[i].GetHtml() + "<br>");
                                        }
                                        else
                                        {
                                            htlmBuilder.Append(content.Sections[i].GetHtml());
                                        }
                                    }
                                    content.Text = string.IsNullOrEmpty(content.Text) ? htlmBuilder.ToString() : content.Text + "<br>" + htlmBuilder.ToString();
                                }
                                // Title and subtitle are encoded, but Text is appended as raw HTML
                                // because it may hold the section markup built above.
                                StringBuilder centerTextContent = new StringBuilder();
                                if (!string.IsNullOrEmpty(content.Title))
                                {
                                    centerTextContent.Append("<div style=\"font-size:1.8rem;line-height:1.4286;color: #252423;\">" + HtmlText(content.Title) + "</div>");
                                }
                                if (!string.IsNullOrEmpty(content.Subtitle))
                                {
                                    centerTextContent.Append("<div style=\"font-size:1.4rem;line-height:1.4286;color: #252423;\">" + HtmlText(content.Subtitle) + "</div>");
                                }
                                if (!string.IsNullOrEmpty(content.Text))
                                {
                                    centerTextContent.Append(content.Text);
                                }
                                // Announcement banners (case-sensitive match) and fluid embed
                                // cards are stored under the id with the content type appended. A
                                // lookup by bare id does not find them, and the check at the loop
                                // start tests only the bare id.
                                if(attachment.ContentType.Equals("application/vnd.microsoft.teams.messaging-announcementBanner"))
                                {
                                    conversationHtml.AttachmentLink.Add(attachment.Id+ "application/vnd.microsoft.teams.messaging-announcementBanner", centerTextContent.ToString());
                                    continue;
                                }
                                if (attachment.ContentType.EqualsIgnoreCase("application/vnd.microsoft.card.fluidEmbedCard"))
                                {
                                    conversationHtml.AttachmentLink.Add(attachment.Id + attachment.ContentType, centerTextContent.ToString());
                                    continue;
                                }
                                conversationHtml.AttachmentLink.Add(attachment.Id, centerTextContent.ToString());
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error($"Convert tab attachment: {JsonConvert.SerializeObject(attachment)} error {ex}");
                    }
                }
            }
        }

        /// <summary>
        /// Slack-path variant of HandleAttachment with the same rendering steps. It has no skip for
        /// empty or already-mapped ids, compares content types to literal strings, calls ReplaceUrl
        /// without replaceMapping, uses inline templates and has no fluid embed card key. Adaptive
        /// sub-items emit both choice titles and Text.
        /// </summary>
        public override void HandleTabAttachmentForSlack(GraphMessage conversation, HtmlDocument htmlDoc, ConversationTopic item, Dictionary<string, string> needReplace)
        {
            ConversationHtml conversationHtml = item.ParseObject<ConversationHtml>();
            base.HandleTabAttachmentForSlack(conversation, htmlDoc, item, needReplace);
            foreach (GraphMessageAttachment attachment in conversation.Attachments)
            {
                // Per-attachment try: an exception is logged with the serialized attachment and
                // the next attachment is processed.
                try
                {

                    // Same rule as HandleAttachment for references with ids not 36 characters
                    // long: the exact placeholder text is replaced with the encoded name and the
                    // document is reparsed.
                    if (attachment.ContentType.Equals("reference") && attachment.Id.Length != 36)
                    {
                        logger.Debug("Skip current attachment since it's not a sharepoint file:" + attachment.ContentUrl);
                        htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml.Replace("<attachment id=\"" + attachment.Id + "\"></attachment>", "<span>" + HtmlText(attachment.Name) + "</span>"));
                        continue;
                    }
                    switch (attachment.ContentType)
                    {
                        case "reference":
                            if (string.IsNullOrEmpty(attachment.ContentUrl))
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                continue;
                            }
                            // Same extension rule, e.g. .../notes.docx gives docx, and a URL with
                            // no dot is taken whole.
                            string fileType = attachment.ContentUrl.Substring(attachment.ContentUrl.LastIndexOf('.') + 1);
                            string fileLink = attachment.ContentUrl;
                            if (item.Attachments.ContainsKey(attachment.Id))
                            {
                                var iconUrl = ConversationFormatCommon.GetIconUrl(fileType);
                                // The URL is rewritten through the single-argument ReplaceUrl
                                // overload, unlike the replaceMapping call in HandleAttachment.
                                var fileUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(fileLink);
                                if (string.IsNullOrEmpty(iconUrl))
                                {
                                    // Tokens fileUrl and fileName are replaced in that order after
                                    // the literal <br> prefix; the icon variant below also puts
                                    // IconUrl into an img in a first table cell and the name link
                                    // in a second.
                                    fileLink = "<br>" + "<div style=\"display: inline-flex;\"><a href = \"fileUrl\" target=\"_blank\" style=\"text-decoration: none;margin: 0px;font-size: 14px;font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif;color: rgb(0, 114, 198);padding-left: 5px;text-overflow: ellipsis;max-width: 80rem; white-space: nowrap;overflow: hidden;display: block;\">fileName</a></div>".Replace("fileUrl", HtmlText(fileUrl)).Replace("fileName", HtmlText(attachment.Name));
                                }
                                else
                                {
                                    fileLink = "<br>" + "<div style=\"display: inline-flex;\"><table><tbody><tr><td><a href=\"fileUrl\" target=\"_blank\" style=\"text-decoration: none; margin: 0px; font-size: 14px; font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif; color: rgb(0, 114, 198);\"><img style=\"width: 20px;height: 20px;display: inline;\" src=\"IconUrl\" title=\"fileName\"></a></td><td><a href = \"fileUrl\" target=\"_blank\" style=\"text-decoration: none;margin: 0px;font-size: 14px;font-family: 'Segoe UI', 'Segoe WP', 'Segoe UI WPC', Tahoma, Arial, sans-serif;color: rgb(0, 114, 198);padding-left: 5px;text-overflow: ellipsis;max-width: 80rem; white-space: nowrap;overflow: hidden;display: block;\">fileName</a></td></tr></tbody></table></div>".Replace("fileUrl", HtmlText(fileUrl)).Replace("fileName", HtmlText(attachment.Name)).Replace("IconUrl", iconUrl);
                                }
                            }
                            else
                            {
                                // Attachments the item does not track get a bare anchor to the
                                // original ContentUrl.
                                fileLink = "<br> <a href=\"" + HtmlText(fileLink) + "\">" + HtmlText(attachment.Name) + "</a>";
                            }
                            conversationHtml.AttachmentLink.Add(attachment.Id, fileLink);
                            break;
                        case "application/vnd.microsoft.card.adaptive":
                            if (string.IsNullOrEmpty(attachment.Content))
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                continue;
                            }
                            // Deserialization errors go to the catch below; a null or empty body
                            // adds no entry.
                            AdaptiveCardContentBody adaptiveCard = JsonConvert.DeserializeObject<AdaptiveCardContentBody>(attachment.Content);
                            if (adaptiveCard == null || adaptiveCard.Body == null || adaptiveCard.Body.Count <= 0)
                            {
                                continue;
                            }
                            StringBuilder adaptiveCardBuilder = new StringBuilder();
                            foreach (var cardItem in adaptiveCard.Body)
                            {
                                if (cardItem.Columns != null)
                                {
                                    foreach (var column in cardItem.Columns)
                                    {
                                        if (column.Items != null)
                                        {
                                            foreach (var itemColumn in column.Items)
                                            {
                                                string textContent =
                                                    !string.IsNullOrEmpty(itemColumn.Text)
                                                    ? itemColumn.Text
                                                    : itemColumn.AltText;
                                                if (!string.IsNullOrEmpty(textContent))
                                                {
                                                    if (!string.IsNullOrEmpty(itemColumn.Size) && itemColumn.Size.Equals("medium"))
                                                    {
                                                        adaptiveCardBuilder.Append("<div style=\"font-size:14px;line-height:18.62px;text-align: left\">" + HtmlText(textContent) + "</div>");
                                                    }
                                                    else
                                                    {
                                                        adaptiveCardBuilder.Append("<div style=\"font-size:12px;line-height:18.62px;text-align: left\">" + HtmlText(textContent) + "</div>");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (cardItem.Items != null)
                                {
                                    foreach (var subItem in cardItem.Items)
                                    {
                                        // Not else-if here: a sub-item with both choices and Text
                                        // outputs its choice titles followed by its Text.
                                        if (subItem.Choices != null)
                                        {
                                            foreach (var choice in subItem.Choices)
                                            {
                                                if (!string.IsNullOrEmpty(choice.Title))
                                                {
                                                    adaptiveCardBuilder.Append("<div style=\"font-size:12px;line-height:18.62px;text-align: left\">" + HtmlText(choice.Title) + "</div>");
                                                }
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(subItem.Text))
                                        {
                                            adaptiveCardBuilder.Append("<div style=\"font-size:14px;line-height:18.62px;text-align: left\">" + HtmlText(subItem.Text) + "</div>");
                                        }
                                    }
                                }
                            }
                            conversationHtml.AttachmentLink.Add(attachment.Id, adaptiveCardBuilder.ToString());
                            break;
                        default:
                            if (string.IsNullOrEmpty(attachment.Content))
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                continue;
                            }
                            // Generic card handling as in HandleAttachment: title and subtitle
                            // encoded, sections joined with <br>, Text appended raw.
                            AttachmentContentBody content = JsonConvert.DeserializeObject<AttachmentContentBody>(attachment.Content);
                            if (content == null)
                            {
                                logger.Debug("Skip current message attachment since the content is null, attachment:" + attachment?.Id);
                                continue;
                            }
                            if (content.Sections != null && content.Sections.Count() > 0)
                            {
                                StringBuilder htlmBuilder = new StringBuilder();
                                for (int i = 0; i < content.Sections.Count; i++)
                                {
                                    if (i != content.Sections.Count - 1)
                                    {
                                        htlmBuilder.Append(content.Sections[i].GetHtml() + "<br>");
                                    }
                                    else
                                    {
                                        htlmBuilder.Append(content.Sections[i].GetHtml());
                                    }
                                }
                                content.Text = string.IsNullOrEmpty(content.Text) ? htlmBuilder.ToString() : content.Text + "<br>" + htlmBuilder.ToString();
                            }
                            StringBuilder centerTextContent = new StringBuilder();
                            if (!string.IsNullOrEmpty(content.Title))
                            {
                                centerTextContent.Append("<div style=\"font-size:1.8rem;line-height:1.4286;color: #252423;\">" + HtmlText(content.Title) + "</div>");
                            }
                            if (!string.IsNullOrEmpty(content.Subtitle))
                            {
                                centerTextContent.Append("<div style=\"font-size:1.4rem;line-height:1.4286;color: #252423;\">" + HtmlText(content.Subtitle) + "</div>");
                            }
                            if (!string.IsNullOrEmpty(content.Text))
                            {
                                centerTextContent.Append(content.Text);
                            }
                            // Only announcement banners get the compound key here; fluid embed
                            // cards fall through to the bare id.
                            if (attachment.ContentType.Equals("application/vnd.microsoft.teams.messaging-announcementBanner"))
                            {
                                conversationHtml.AttachmentLink.Add(attachment.Id + "application/vnd.microsoft.teams.messaging-announcementBanner", centerTextContent.ToString());
                                continue;
                            }
                            conversationHtml.AttachmentLink.Add(attachment.Id, centerTextContent.ToString());
                            break;
                    }
                }
                catch (Exception e)
                {
                    logger.Error("Convert attach " + JsonConvert.SerializeObject(attachment) + " error " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Copies every hosted content of the source conversation item into the topic, adding each
        /// byte length to its Size, but only if the HTML has at least one img element. SelectNodes
        /// returns null when nothing matches, which the first check covers. Images are not matched
        /// to individual img tags.
        /// </summary>
        public override void HandleTabImageForSlack(HtmlDocument htmlDoc, ConversationTopic item, ConversationItem conversationItem)
        {
            HtmlNodeCollection nodes = htmlDoc.DocumentNode.SelectNodes("//img");
            if (nodes == null || nodes.Count == 0)
            {
                return;
            }
            conversationItem.HostedContents.ForEach(img =>
            {
                try
                {
                    // Size is raised before the Add, so a throwing Add still leaves the size
                    // counted; any failure, e.g. null ContentBytes, is logged as a warning and the
                    // next image is tried.
                    item.Size += img.ContentBytes.Length;
                    item.HostedContents.Add(img);
                }
                catch (Exception e)
                {
                    logger.Warn("HandleTabImage Exception:" + e.Message);
                }
            });
        }

        /// <summary>
        /// Acts only on ConversationReply topics whose source item has a ReplyToId, and leaves
        /// others unchanged. It sets ReplyToMessage to exactly one item: the replied-to Slack
        /// message from the cache, or a placeholder when the cache has no such message.
        /// </summary>
        public override void ConstructHTMLReplySeparatelyBody(ConversationItem originalItem,
            ConversationTopic topic, SCChat srcChat)
        {
            if (topic is ConversationReply conversationReply && originalItem.ReplyToId != null)
            {
                // The cache lookup is by source chat and Slack message id.
                MessageBase message = TMSingleBase<SCMessageCache>.Instance.GetMessage(srcChat, originalItem.ReplyToId.SlackMessageId);
                if (message != null)
                {
                    // The cached message is converted against the destination service. Only the
                    // Body of the result is then replaced by the fixed SlackReplyMessage text; its
                    // other fields come from the conversion.
                    var messageBaseToConversation = new MessageBaseToConversation(srcChat, targetService, false);

                    var slackReplyConvert = ConvertForSlackReplyHTML(messageBaseToConversation.Convert(message, false));
                    slackReplyConvert.Body = TCConstant.SlackReplyMessage;

                    conversationReply.ReplyToMessage = new List<ConversationItem>()
                    {
                        slackReplyConvert
                    };
                }
                else
                {
                    // The placeholder is attributed to the destination service account, uses its
                    // descriptor's time zone and date format, and carries the fixed
                    // SlackReplyVirtualMessage body.
                    var tcServiceDescriptor = targetService.ServiceDescriptor.ParseObject<TCServiceDescriptor>();
                    var virtualConversationReply = new ConversationReply(tcServiceDescriptor.TimeZone, tcServiceDescriptor.DateTimeFormat);
                    virtualConversationReply.Important = string.Empty;
                    virtualConversationReply.PostedBy = targetService.Cache.ServiceAccount.DisplayName;
                    virtualConversationReply.PostedById = targetService.Cache.ServiceAccount.Id;
                    virtualConversationReply.Body = TCConstant.SlackReplyVirtualMessage;

                    conversationReply.ReplyToMessage = new List<ConversationItem>()
                    {
                        virtualConversationReply
                    };

                    logger.Warn($"Can not get the message for reply, id:{originalItem.ReplyToId.SlackMessageId}.");
                }
            }
        }

        /// <summary>
        /// Returns an empty string when there are no replies. Otherwise it returns each reply's
        /// Slack HTML, in list order, inside one div padded 12px left and right, so two replies
        /// give &lt;div ...&gt;r1r2&lt;/div&gt;.
        /// </summary>
        public override string AddReply(ConversationItem topic)
        {
            StringBuilder replyBuilder = new StringBuilder();
            if (topic.Replies.Count > 0)
            {
                logger.Info("Add the reply body into root message.count:{0}.", topic.Replies.Count);
                replyBuilder.Append("<div  style=\"padding:0 12px;\">");
                foreach (ConversationItem reply in topic.Replies)
                {
                    replyBuilder.Append(reply.ToHtmlStringForSlack(false));
                }
                replyBuilder.Append("</div>");
            }
            return replyBuilder.ToString();
        }

        /// <summary>
        /// When DestMessageId is set, appends an &lt;attachment id="..."&gt; placeholder to the
        /// root body and adds a messageReference attachment with the same id, whose Content is the
        /// JSON of ReplyMessageContentBody. A null or empty id changes nothing.
        /// </summary>
        void AddReplyBody(RootMessage rootMessage, ReplyDto replyIds)
        {
            if (!String.IsNullOrEmpty(replyIds.DestMessageId))
            {
                rootMessage.Body.Content+=  $"<attachment id=\"{replyIds.DestMessageId}\"></attachment>";
                // The sender is the destination cache's chat user, typed as aadUser; the preview
                // is the fixed text Slack Direct Message.
                var replayeMessage = new ReplyMessageContentBody()
                {
                    MessageId = replyIds.DestMessageId,
                    MessagePreview = "Slack Direct Message",
                    MessageSender = new GraphIdentitySet()
                    {
                        User = new GraphMessageIdentityForUser()
                        {
                            Id = targetService.Cache.ChatUser.Id,
                            UserIdentityType = "aadUser",
                            DisplayName = targetService.Cache.ChatUser.DisplayName
                        }
                    }
                };
                GraphMessageAttachment graphMessageAttachment = new GraphMessageAttachment()
                {
                    Id = replyIds.DestMessageId,
                    ContentType = "messageReference",
                    Content = JsonConvert.SerializeObject(replayeMessage)
                };
                rootMessage.Attachments.Add(graphMessageAttachment);
            }
        }
    }

    /// <summary>
    /// Content of a messageReference attachment; the JsonProperty names give the camelCase keys
    /// messageId, messagePreview and messageSender in the serialized JSON.
    /// </summary>
    class ReplyMessageContentBody
    {
        [JsonProperty("messageId")]
        public string MessageId { get; set; }
        [JsonProperty("messagePreview")]
        public string MessagePreview { get; set; }
        [JsonProperty("messageSender")]
        public GraphIdentitySet MessageSender { get; set; }
    }
}
