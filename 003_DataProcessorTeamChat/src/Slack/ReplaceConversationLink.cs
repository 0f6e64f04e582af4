/*
 * Turns Slack attachments and links to shared Slack messages into HTML inside a RootMessage body,
 * and adds any files they carry to its Attachments and HostedContents. Links in the body are
 * wrapped in `<mark:<<...>mark>>` markers. Archive-link markers become quoted message cards built
 * from messages fetched through the Slack service, other markers are filled with attachment cards,
 * and RemoveMark turns whatever is left into plain anchors. AddAttachmentToRootMessage is the
 * entry point: it either fetches and quotes the referenced message (AddAttachmentFromAPI, then
 * AddAttachmentAsUnfind) or renders the attachment directly (AddAttachmentAsUnknown). The card
 * builders write files into a scratch RootMessage whose attachments are then merged into the
 * caller's message. Every method changes the passed RootMessage in place, and one cached instance
 * per SCService is shared through GetInstance.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Util.ChatUtil;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;
using static Data.Wrapper.TeamChat.TCConstant;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Converter for Slack attachment and shared-message content. Its constructor stores the Slack
    /// service in base.SlackService, and every fetch and markdown-to-HTML call below goes through
    /// that service.
    /// </summary>
    public class ReplaceConversationLink : BaseAttributeConverter
    {
        /// <summary>
        /// Lock object that serialises the check-and-create step in GetInstance, so concurrent
        /// callers cannot each build and store their own instance.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// The one cached instance. It is swapped for a new one whenever GetInstance is asked for a
        /// different service, so a reference obtained earlier keeps working against its old
        /// service.
        /// </summary>
        private static ReplaceConversationLink uniqueInstance;
        private static AveLogger _logger = AveLogger.GetInstance(typeof(ReplaceConversationLink));
        /// <summary>
        /// Opening and closing format strings, where {0} is where content goes. Together they wrap
        /// content in a grey left-bordered, indented block.
        /// </summary>
        private string attachmentFormatHeader;
        private string attachmentFormatFooter;
        /// <summary>
        /// File link handler fetched once at construction and used by GetAttachmentText and
        /// AddFileToMsgById. GetHtml asks SlackFileLinkHandler.GetInstance() for it directly.
        /// </summary>
        private SlackFileLinkHandler slackFileLinkHandler;

        /// <summary>
        /// Cast with `as`, so it yields null if the service descriptor is some other type. The
        /// footer code reads TimeZone from it to decide how to print attachment timestamps.
        /// </summary>
        protected Data.Wrapper.TeamChat.TCServiceDescriptor tcServiceDescriptor
        {
            get
            {
                return (SlackBaseConverter.TCService.ServiceDescriptor as Data.Wrapper.TeamChat.TCServiceDescriptor);
            }
        }

        /// <summary>
        /// Private, so instances are only created through GetInstance. The two format strings and
        /// the file handler are fixed when the instance is created.
        /// </summary>
        private ReplaceConversationLink(Data.Wrapper.SlackChat.SCService slackService)
        {
            this.attachmentFormatHeader = "<div style=\"border-left:.4rem solid #d0d0d0;margin-top: 4px;margin-bottom: 4px;\"><div style=\"padding-left: 1rem\">{0}";
            this.attachmentFormatFooter = "{0}</div></div>";
            this.slackFileLinkHandler = SlackFileLinkHandler.GetInstance();
            base.SlackService = slackService;
        }

        /// <summary>
        /// Returns the cached instance, or replaces it when none exists yet or when it was built
        /// for a service that compares unequal (!=) to the one passed in. The lock covers only the
        /// check and the assignment; the returned reference is read after the lock is released.
        /// </summary>
        public static ReplaceConversationLink GetInstance(Data.Wrapper.SlackChat.SCService slackService)
        {
            lock (locker)
            {
                if (uniqueInstance == null || uniqueInstance.SlackService != slackService)
                {
                    uniqueInstance = new ReplaceConversationLink(slackService);
                }
            }
            return uniqueInstance;
        }
        /// <summary>
        /// Replaces archive-link markers in the body with quoted message cards, but only for links
        /// that belong to one of the given attachments. Reply links are handled before topic links.
        /// The topic pattern also matches reply URLs, so replacing the replies first removes those
        /// markers before the second scan. Matches for the second loop are taken from the body as
        /// it stands after the first loop.
        /// </summary>
        public void ReplaceConversationsLink(RootMessage result, List<Attachment> attachments)
        {
            var channelId = "";
            var msgTS = "";
            var replyTS = "";
            var regexTopic = new Regex(@"<mark:<<.*?\.slack\.com/archives/(?<channelId>.*?)/p(?<msgTS>.{16}).*?>mark>>", RegexOptions.IgnoreCase);

            // Reply pattern. It additionally needs "?thread_ts=" right after the 16 characters,
            // and an "&" later on. replyTS takes the 16 characters after "/p", and msgTs is
            // everything between "thread_ts=" and the first "&".
            var regexReply = new Regex(@"<mark:<<.*?\.slack\.com/archives/(?<channelId>.*?)/p(?<replyTS>.{16})\?thread_ts=(?<msgTs>.*?)\&.*?>mark>>", RegexOptions.IgnoreCase);
            foreach (Match match in regexReply.Matches(result.Body.Content))
            { 
                channelId = match.Groups["channelId"].Value;
                msgTS = match.Groups["msgTs"].Value;
                replyTS = match.Groups["replyTS"].Value;
                // A link is only processed when some attachment's OriginalUrl contains its
                // timestamp, or its Timestamp with the dot removed equals it. With a null
                // attachment list, the `?.` chain yields null and nothing is replaced.
                if (attachments?.Where(a => (!string.IsNullOrEmpty(a.OriginalUrl) && a.OriginalUrl.Contains(replyTS)) || (!string.IsNullOrEmpty(a.Timestamp) && replyTS.Equals(a.Timestamp.Replace(".", "")))).FirstOrDefault() != null)
                {
                    // The thread timestamp is passed along, but the reply itself is what gets
                    // fetched, by its own timestamp.
                    ReplaceReplyConversation(channelId, msgTS, replyTS, match, result, attachments);
                }
            }

            foreach (Match match in regexTopic.Matches(result.Body.Content))
            {
                channelId = match.Groups["channelId"].Value;
                msgTS = match.Groups["msgTS"].Value;
                if (attachments?.Where(a => (!string.IsNullOrEmpty(a.OriginalUrl) && a.OriginalUrl.Contains(msgTS)) || (!string.IsNullOrEmpty(a.Timestamp) && msgTS.Equals(a.Timestamp.Replace(".", "")))).FirstOrDefault() != null)
                {
                    ReplaceTopicConversation(channelId, msgTS, match, result, attachments);
                }
            }
        }

        /// <summary>
        /// Rebuilds Slack's dotted timestamp from the 16-character token and fetches that message.
        /// The fetch goes through a one-on-one conversation wrapper built from the channel id,
        /// whatever kind of channel the id names. The message is quoted only when the fetch reports
        /// Success; any other result leaves the marker untouched. Tokens shorter than six
        /// characters make Substring throw.
        /// </summary>
        private void ReplaceTopicConversation(string channelId, string msgTS, Match match, RootMessage result, List<Attachment> attachments)
        {
            string ts = null;
            msgTS = msgTS.Replace(".", "");
            // Puts the dot before the last six digits: "1700000000123456" becomes "1700000000" +
            // "." + "123456", which is "1700000000.123456".
            ts = msgTS.Substring(0, msgTS.Length - 6) + "." + msgTS.Substring(msgTS.Length - 6);
            var msg = new Util.SlackOfflineAPI.Objects.MessageBase() { Timestamp = ts };
            var conversations = new SCOneOnOneChat(new IM { Id = channelId }, base.SlackService);
            // `.Result` blocks the calling thread until the asynchronous fetch completes.
            var operation = base.SlackService.InitializeProperties(new SCMessage(msg, base.SlackService, conversations)).Result;
            if (operation.Result == OperationResult.Success)
            {
                SetMsgAsAttachment(channelId, (operation.DataObject as SCMessage).Message, match, result, attachments);
            }
        }

        /// <summary>
        /// Same steps as ReplaceTopicConversation, but the reply's own timestamp builds the lookup
        /// key, so the quoted card shows the reply rather than the thread's root message.
        /// </summary>
        private void ReplaceReplyConversation(string channelId, string msgTS, string replyTS, Match match, RootMessage result, List<Attachment> attachments)
        {
            string ts = null;
            replyTS = replyTS.Replace(".", "");
            ts = replyTS.Substring(0, replyTS.Length - 6) + "." + replyTS.Substring(replyTS.Length - 6);
            msgTS = msgTS.Replace(".", "");
            var msg = new Util.SlackOfflineAPI.Objects.MessageBase() { Timestamp = ts };
            var conversations = new SCOneOnOneChat(new IM { Id = channelId }, base.SlackService);
            var operation = base.SlackService.InitializeProperties(new SCMessage(msg, SlackService, conversations)).Result;
            if (operation.Result == OperationResult.Success)
            {
                SetMsgAsAttachment(channelId, (operation.DataObject as SCMessage).Message, match, result, attachments);
            }
        }
        /// <summary>
        /// Builds the quoted card for a fetched message and puts it in place of the archive-link
        /// marker. It needs an attachment whose dotted Timestamp exactly equals the fetched
        /// message's Timestamp. If there is none, or if that attachment's TitleLink is a recognised
        /// Slack file link, the body is left unchanged. The card holds a coloured border, the
        /// sender's display name, the message HTML, and an optional footer with icon and time.
        /// </summary>
        private void SetMsgAsAttachment(string channelId, MessageBase msg, Match match, RootMessage result, List<Attachment> attachments)
        {
            var builder = new StringBuilder();
            // The comparison is on the dotted form, because msg.Timestamp comes from the fetched
            // message, whose timestamp was rebuilt in dotted form before the fetch.
            var attachment = attachments?.Where(a => !string.IsNullOrEmpty(a.Timestamp) && msg.Timestamp.Equals(a.Timestamp)).FirstOrDefault();
            //如果 attachment 一直查不到 不再补充
            if (attachment == null || !string.IsNullOrEmpty(GetFileId(attachment.TitleLink))) return;

            // The attachment's colour, HTML-encoded, is put after '#' in the border style. Without
            // a colour the border is the default grey d0d0d0.
            if (attachment != null && !string.IsNullOrEmpty(attachment.Color))
            {
                builder.Append($"<div style=\"margin-top: 8px;border-left:4px solid #{WebUtility.HtmlEncode(attachment.Color)};\">");
            }
            else
            {
                builder.Append($"<div style=\"margin-top: 8px;border-left:4px solid #d0d0d0;\">");
            }
            // Besides returning the HTML, GetHtml adds the message's files to result's Attachments
            // and HostedContents.
            var html = GetHtml(msg, result);
            // Turns `<at>` elements in the rendered message into the mention placeholder format.
            html = ReplaceMentionString(html);
            // The sender comes from SlackUserUtility, and its user id is then mapped to the
            // display name used in the card header.
            var userInfo = new SlackUserUtility(base.SlackService).GetMessageSender(msg);
            var authorName = GetDestDisplayName(userInfo.UserId);
            builder.Append($"<div style=\"font-size:15px;font-weight:900;padding:0 12px;\"><span style=\"font-weight:900;margin-right:3px;\">{authorName}</span></div>");
            builder.Append($"<div  style=\"padding:0 12px;\">{html}</div>");
            if (attachment != null && !string.IsNullOrEmpty(attachment.Footer))
            {
                builder.Append($"<div style=\"padding:0 12px;font-size:12px;\">");
                IdNameReplace.GetInstance(SlackService).ReplaceAllLink(attachment.Footer);
                if (!string.IsNullOrEmpty(attachment.FooterIcon))
                {
                    builder.Append($"<img style=\"margin-right:4px;vertical-align:middle;margin-bottom:3px;\" src=\"{WebUtility.HtmlEncode(attachment.FooterIcon)}\" width=\"16\" height=\"16\">");
                }

                // The footer is Slack markdown. It is rendered to HTML, and any markers in it
                // become anchors before it is appended.
                var markdowntext = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = attachment.Footer, Type = "mrkdwn" };
                string footer = RemoveMark(markdowntext?.ToHtml(SlackService));
                // With a configured time zone other than UTC, the timestamp is shown in that zone
                // without a label. With no time zone, or with UTC (compared case-insensitively),
                // it is shown in UTC followed by "(UTC)".
                if (tcServiceDescriptor.TimeZone != null && !"UTC".EqualsIgnoreCase(tcServiceDescriptor.TimeZone.Id))
                {
                    builder.Append($"{footer} | {Util.SlackOfflineAPI.Utils.ToDateTime(attachment.Timestamp, tcServiceDescriptor.TimeZone).ToString()}");
                }
                else
                {
                    builder.Append($"{footer} | {Util.SlackOfflineAPI.Utils.ToDateTime(attachment.Timestamp).ToString()} (UTC)");
                }
                builder.Append($"</div>");
            }
            builder.Append($"</div>");
            // String.Replace swaps every identical copy of the marker text, so a link repeated
            // word for word in the body gets the card each time.
            result.Body.Content = result.Body.Content.Replace(match.Value, builder.ToString());
        }

        /// <summary>
        /// Renders a Slack attachment that is not handled as a fetched message, in two phases.
        /// First, external file blocks inside the attachment's blocks replace the matching anchor
        /// in the body, or are appended when no anchor matches. Second, the attachment is rendered
        /// as a card with GetAttachmentText, either in place of its own marker or at the end of the
        /// body, unless the checks below decide to skip it.
        /// </summary>
        internal void AddAttachmentAsUnknown(RootMessage result, Attachment attachment, MessageBase message)
        {
            if (attachment.Blocks != null && attachment.Blocks.Count > 0)
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(result.Body.Content);
                // HtmlAgilityPack returns null rather than an empty collection when nothing
                // matches, hence the null check below. The anchors come from one parse made before
                // any replacement in this loop.
                var nodes = doc.DocumentNode.SelectNodes("//a");
                foreach (var blocks in attachment.Blocks)
                {
                    if (blocks.Messages != null)
                    {
                        foreach (var block in blocks.Messages.blocks)
                        {
                            if ((block is FileBlock fileBlock) && fileBlock.File != null && fileBlock.File.IsExternal)
                            {
                                bool fileAccesble = false;
                                if (nodes != null)
                                {
                                    foreach (var node in nodes)
                                    {
                                        // Prefers the external URL and falls back to the private
                                        // URL for the href comparison.
                                        var externalUrl = fileBlock.File.ExternalUrl ?? fileBlock.File.UrlPrivate;
                                        if (node.Attributes.Contains("href")
                                            && !string.IsNullOrEmpty(node.Attributes["href"].Value)
                                            && node.Attributes["href"].Value.Equals(externalUrl))
                                        {
                                            // Only the first anchor whose href equals the file's
                                            // URL is used, because of the break. Replace swaps
                                            // every occurrence of that anchor's serialised HTML.
                                            result.Body.Content = result.Body.Content.Replace(node.OuterHtml, block?.ToHtml(SlackService));
                                            fileAccesble = true;
                                            break;
                                        }
                                    }
                                }
                                // When no anchor in the body points at the file, the rendered file
                                // block is appended to the end of the body.
                                if (!fileAccesble)
                                {
                                    result.Body.Content += block?.ToHtml(SlackService);
                                }
                            }
                        }
                    }
                }
            }

            //获取消息并展示
            var mark = "";
            // Extracts a timestamp from OriginalUrl, and only its emptiness matters below. Both
            // patterns require the "<mark:<<...>mark>>" wrapper, so an OriginalUrl without it
            // leaves mark empty. For a reply URL the topic pass runs last and also matches, so
            // mark ends up as the reply's 16-character token.
            if (!string.IsNullOrEmpty(attachment.OriginalUrl))
            {
                var regexTopic = new Regex(@"<mark:<<.*?\.slack\.com/archives/(?<channelId>.*?)/p(?<msgTS>.{16}).*?>mark>>", RegexOptions.IgnoreCase);

                var regexReply = new Regex(@"<mark:<<.*?\.slack\.com/archives/(?<channelId>.*?)/p(?<replyTS>.{16})\?thread_ts=(?<msgTs>.*?)\&.*?>mark>>", RegexOptions.IgnoreCase);
                foreach (Match match in regexReply.Matches(attachment.OriginalUrl))
                {
                    mark = match.Groups["msgTs"].Value;
                }

                foreach (Match match in regexTopic.Matches(attachment.OriginalUrl))
                {
                    mark = match.Groups["msgTS"].Value;
                }
            }
            // File id from TitleLink; see GetFileId for which links count.
            string fid = GetFileId(attachment.TitleLink);
            // The card is built unless every one of these holds: OriginalUrl is set, mark is
            // found, the message text contains OriginalUrl, the body does not, and TitleLink is
            // not a file link. In that one case nothing further is added here.
            if (string.IsNullOrEmpty(attachment.OriginalUrl)
                        || string.IsNullOrEmpty(mark) 
                        || !message.Text.Contains(attachment.OriginalUrl)
                        || (message.Text.Contains(attachment.OriginalUrl) && result.Body.Content.Contains(attachment.OriginalUrl)) 
                        || !string.IsNullOrEmpty(fid))
            {
                // Scratch message that collects files converted while building the card, so they
                // can be merged into result without touching result's body.
                var noFileMsg = new RootMessage() { Body = new MessageBody() { Content = "" }, Attachments = new List<GraphMessageAttachment>(), HostedContents = new List<GraphHostedContent>() };
                string front = GetAttachmentText(attachment, true, noFileMsg);
                if (noFileMsg.Attachments?.Count > 0)
                {
                    result.Attachments.AddRange(noFileMsg.Attachments);
                }
                if (noFileMsg.HostedContents?.Count > 0)
                {
                    result.HostedContents.AddRange(noFileMsg.HostedContents);
                }
                //这个处理是为了修正 选择消息 回复的消息只有一个图片时候 导致的 <mark:<< 信息没替换掉
                if (!string.IsNullOrEmpty(attachment.OriginalUrl)
                    && (result.Body.Content.Contains("<mark:<<" + attachment.OriginalUrl))
                    && string.IsNullOrEmpty(GetFileId(attachment.OriginalUrl)))
                {
                    // The plain pattern would also match titled markers, but then its Text group
                    // would include "|DividingLine|Title" and never equal OriginalUrl. So titled
                    // markers are replaced in the first pass, and the snapshot is reloaded before
                    // the plain pass.
                    var regexNoBlockMsg = new Regex("<mark:<<(?<Text>.*?)>mark>>", RegexOptions.IgnoreCase);
                    var regexBlockMsg = new Regex(@"<mark:<<(?<Text>.*?)\|DividingLine\|(?<Title>.*?)>mark>>", RegexOptions.IgnoreCase);
                    //存储处理追的
                    var lastRetult = result.Body.Content;
                    // In the titled form "<mark:<<url|DividingLine|title>mark>>", the Text group
                    // is the part before the separator. Only markers whose Text equals OriginalUrl
                    // exactly are swapped for the card.
                    foreach (Match match in regexBlockMsg.Matches(lastRetult))
                    {
                        var url = match.Groups["Text"].Value;
                        if (url?.Equals(attachment.OriginalUrl) ?? false)
                        {
                            result.Body.Content = lastRetult.Replace(match.Value, front);
                        }
                    }
                    lastRetult = result.Body.Content;
                    foreach (Match match in regexNoBlockMsg.Matches(lastRetult))
                    {
                        var url = match.Groups["Text"].Value;
                        if (url?.Equals(attachment.OriginalUrl) ?? false)
                        {
                            result.Body.Content = lastRetult.Replace(match.Value, front);
                        }
                    }
                }
                else
                {
                    // When no marker for this URL is in the body, or OriginalUrl is itself a file
                    // link, the card goes at the end of the body.
                    result.Body.Content += front;
                }
            }
        }

        /// <summary>
        /// NormalMessage counterpart of the overload above. The message's blocks are file blocks
        /// directly, with no nested Messages level. The card comes from GetReplyText, and the
        /// marker is found by ClientMsgId instead of a URL. Since fid starts empty, the card branch
        /// below always runs.
        /// </summary>
        internal void AddAttachmentAsUnknown(RootMessage result, NormalMessage attachment, MessageBase message)
        {
            if (attachment.Blocks != null && attachment.Blocks.Count > 0)
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(result.Body.Content);
                var nodes = doc.DocumentNode.SelectNodes("//a");
                // Each external file block replaces the first anchor whose href equals its
                // external (or private) URL. If no anchor matches, the rendered block is appended
                // to the body.
                foreach (var block in attachment.Blocks)
                {
                    if ((block is FileBlock fileBlock) && fileBlock.File != null && fileBlock.File.IsExternal)
                    {
                        bool fileAccesble = false;
                        if (nodes != null)
                        {
                            foreach (var node in nodes)
                            {
                                var externalUrl = fileBlock.File.ExternalUrl ?? fileBlock.File.UrlPrivate;
                                if (node.Attributes.Contains("href")
                                    && !string.IsNullOrEmpty(node.Attributes["href"].Value)
                                    && node.Attributes["href"].Value.Equals(externalUrl))
                                {
                                    result.Body.Content = result.Body.Content.Replace(node.OuterHtml, block?.ToHtml(SlackService));
                                    fileAccesble = true;
                                    break;
                                }
                            }
                        }
                        if (!fileAccesble)
                        {
                            result.Body.Content += block?.ToHtml(SlackService);
                        }
                    }
                }
            }
            string fid = "";
            if (string.IsNullOrEmpty(fid))
            {
                // Files converted by GetReplyText go into this scratch message and are merged into
                // result below.
                var noFileMsg = new RootMessage() { Body = new MessageBody() { Content = "" }, Attachments = new List<GraphMessageAttachment>(), HostedContents = new List<GraphHostedContent>() };
                string front = GetReplyText(attachment, true, noFileMsg);
                if (noFileMsg.Attachments?.Count > 0)
                {
                    result.Attachments.AddRange(noFileMsg.Attachments);
                }
                if (noFileMsg.HostedContents?.Count > 0)
                {
                    result.HostedContents.AddRange(noFileMsg.HostedContents);
                }
                //这个处理是为了修正 选择消息 回复的消息只有一个图片时候 导致的 <mark:<< 信息没替换掉
                if (!string.IsNullOrEmpty(attachment.ClientMsgId) && (result.Body.Content.Contains("<mark:<<" + attachment.ClientMsgId)))
                {
                    // Same two-pass replacement as the Attachment overload, matching the marker's
                    // Text against ClientMsgId. Titled markers come first, because the plain
                    // pattern would otherwise capture the separator and title as part of Text.
                    var regexNoBlockMsg = new Regex("<mark:<<(?<Text>.*?)>mark>>", RegexOptions.IgnoreCase);
                    var regexBlockMsg = new Regex(@"<mark:<<(?<Text>.*?)\|DividingLine\|(?<Title>.*?)>mark>>", RegexOptions.IgnoreCase);
                    //存储处理追的
                    var lastRetult = result.Body.Content;
                    foreach (Match match in regexBlockMsg.Matches(lastRetult))
                    {
                        var url = match.Groups["Text"].Value;
                        if (url?.Equals(attachment.ClientMsgId) ?? false)
                        {
                            result.Body.Content = lastRetult.Replace(match.Value, front);
                        }
                    }
                    lastRetult = result.Body.Content;
                    foreach (Match match in regexNoBlockMsg.Matches(lastRetult))
                    {
                        var url = match.Groups["Text"].Value;
                        if (url?.Equals(attachment.ClientMsgId) ?? false)
                        {
                            result.Body.Content = lastRetult.Replace(match.Value, front);
                        }
                    }
                }
                else
                {
                    // With no ClientMsgId, or no marker for it in the body, the reply card is
                    // appended to the body.
                    result.Body.Content += front;
                }
            }
        }
        /// <summary>
        /// Exports a Slack file by id and converts it into an attachment on result. Any exception
        /// is caught and dropped, so a failed export does not propagate to the caller.
        /// </summary>
        private void AddFileToMsgById(string fileId, RootMessage result)
        {
            try
            {
                var referenced_file = slackFileLinkHandler.ExportSingelFileById(fileId);
                CommonConverter.Convert(referenced_file, result, new ConvertFilesToAttachment());
            }
            catch (Exception)
            { }
        }

        private string GetFileId(string titleLink)
        {
            string fileId = "";
            var regexs = new List<Regex>();
            regexs.Add(new Regex(@"/slack-files\.com/.*?-(?<fileId>.*?)-", RegexOptions.IgnoreCase));
            regexs.Add(new Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)/", RegexOptions.IgnoreCase));
            regexs.Add(new Regex(@"\.slack\.com/files-pri/.*?-(?<fileId>.*?)/", RegexOptions.IgnoreCase));
            regexs.Add(new Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)\?", RegexOptions.IgnoreCase));
            foreach (var regexFile in regexs)
            {
                if (titleLink != null)
                {
                    foreach (Match match in regexFile.Matches(titleLink))
                    {
                        // Any captured id longer than 12 characters is turned into "", so a long
                        // capture also clears an id found by an earlier pattern.
                        fileId = match.Groups["fileId"].Value.Length > 12 ? "" : match.Groups["fileId"].Value;
                    }
                }
            }

            return fileId;
        }

        /// <summary>
        /// Places a message fetched by URL into the body. OriginalUrl is first replaced by fromUrl
        /// in the body, or a fromUrl marker is appended when OriginalUrl is absent. Then the
        /// archive-link marker is turned into a quoted card, and the first remaining marker is
        /// filled with the attachment card. Finally one leftover marker, if any, is deleted. The
        /// order matters: quoting runs first so an archive link becomes the fetched message rather
        /// than the generic card.
        /// </summary>
        internal void AddAttachmentFromAPI(RootMessage result, string fromUrl, Attachment attachment)
        {
            if (!string.IsNullOrEmpty(attachment.OriginalUrl) && result.Body.Content.Contains(attachment.OriginalUrl))
            {
                // Replace swaps every occurrence of OriginalUrl, including ones already inside
                // markers, so those markers now point at fromUrl.
                result.Body.Content = result.Body.Content.Replace(attachment.OriginalUrl, fromUrl);
            }
            else
            {
                result.Body.Content += "<mark:<<" + fromUrl + ">mark>>";
            }
            ReplaceConversationsLink(result, new List<Attachment>() { attachment });
            AddAttachmentAsUnfind(result, attachment);
            // Only the first marker still in the body is removed. Any others stay for RemoveMark
            // to turn into anchors later.
            var regex = new Regex("<mark:<<.*?>mark>>", RegexOptions.IgnoreCase);
            var match = regex.Match(result.Body.Content);
            if (!string.IsNullOrEmpty(match?.Value))
            {
                result.Body.Content = result.Body.Content.Replace(match.Value, "");
            }
        }

        /// <summary>
        /// Renders a fetched message for a quoted card. The message is first run through the file
        /// link handler. Each file then becomes one of three things: a notice if access is denied,
        /// a link if it is archived but not deleted, or an attachment. A file is converted to an
        /// attachment when it has no permalink, when its permalink is not in the message text, or
        /// when its name is an image; a non-image file whose permalink already appears in the text
        /// is left to that link. Converted files are merged into result. The return value is the
        /// message HTML with markers made into anchors, followed by the file HTML.
        /// </summary>
        private string GetHtml(MessageBase msg, RootMessage result)
        {
            SlackFileLinkHandler.GetInstance().Process(msg);
            var files = msg.GetFiles();
            RootMessage newRootMessage = new RootMessage() { Body = new MessageBody() { Content = "" }, Attachments = new List<GraphMessageAttachment>(), HostedContents=new List<GraphHostedContent>() };
            // Files are collected in a fresh RootMessage, so the body text they produce can be
            // appended to the message HTML rather than to result's body.
            if (files?.Count > 0)
            {
                foreach (var file in files)
                {
                    //文件权限问题导致文件没法下载
                    if (file.IsAccessDeniedFile())
                    {
                        // Fixed notice shown in place of a file the export could not download
                        // because of sharing permissions.
                        newRootMessage.Body.Content += "<div><span style=\"font-weight: bold;\">This file isn't visible to you.</span><br>This file is only visible to members of the conversation where it was originally shared</div>";
                    }
                    else if (file.IsArchivedFile() && !file.IsDeleted())
                    {
                        // Archived files that are not deleted become a plain link, using the
                        // external URL if set or else the private URL. The link text is the title
                        // if set, or else the name.
                        newRootMessage.Body.Content += $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{WebUtility.HtmlEncode(file.ExternalUrl ?? file.UrlPrivate)}\" title=\"{WebUtility.HtmlEncode(file.ExternalUrl ?? file.UrlPrivate)}\">{WebUtility.HtmlEncode(file.Title ?? file.Name)}</a>";
                    }
                    else
                    {
                        // A non-image file whose permalink appears in the message text is skipped,
                        // since the message HTML already carries that link. Images are always
                        // converted so they show inline.
                        if (string.IsNullOrEmpty(file.Permalink) || !msg.Text.Contains(file.Permalink) || (!string.IsNullOrEmpty(file.Name) && Data.Wrapper.Teams.Common.ImageHelper.IsImageFile(file.Name)))
                        {
                            CommonConverter.Convert(file, newRootMessage, new ConvertFilesToAttachment());
                        }
                    }
                }
            }
            if (newRootMessage.Attachments?.Count > 0)
            {
                result.Attachments.AddRange(newRootMessage.Attachments);
            }
            if (newRootMessage.HostedContents?.Count > 0)
            {
                result.HostedContents.AddRange(newRootMessage.HostedContents);
            }
            var front = msg?.ToHtml(SlackService);
            // Markers in the rendered message become anchors before the file HTML is appended.
            front = GetInstance(SlackService).RemoveMark(front);
            var last = front + newRootMessage.Body.Content;
            return last;
        }

        /// <summary>
        /// Fills the first marker in the body with the attachment card built by GetAttachmentText,
        /// and merges the card's files into result. Without any marker, nothing changes. The
        /// non-greedy pattern matches the first, shortest marker, and Replace swaps every identical
        /// copy of it.
        /// </summary>
        public void AddAttachmentAsUnfind(RootMessage result, Attachment attachment)
        {
            var regex = new Regex("<mark:<<.*?>mark>>", RegexOptions.IgnoreCase);
            var match = regex.Match(result.Body.Content);
            if (!string.IsNullOrEmpty(match.Value))
            {
                var noFileMsg = new RootMessage() { Body = new MessageBody() { Content = "" }, Attachments = new List<GraphMessageAttachment>(), HostedContents = new List<GraphHostedContent>() };
                string front = GetAttachmentText(attachment, true, noFileMsg);
                noFileMsg.Body.Content = front;
                if (noFileMsg.Attachments?.Count > 0)
                {
                    result.Attachments.AddRange(noFileMsg.Attachments);
                }
                if (noFileMsg.HostedContents?.Count > 0)
                {
                    result.HostedContents.AddRange(noFileMsg.HostedContents);
                }
                result.Body.Content = result.Body.Content.Replace(match.Value, noFileMsg.Body.Content);
            }

        }

        /// <summary>
        /// NormalMessage version of the method above. It builds the card with GetReplyText and
        /// otherwise follows the same steps.
        /// </summary>
        public void AddAttachmentAsUnfind(RootMessage result, NormalMessage attachment)
        {
            var regex = new Regex("<mark:<<.*?>mark>>", RegexOptions.IgnoreCase);
            var match = regex.Match(result.Body.Content);
            if (!string.IsNullOrEmpty(match.Value))
            {
                var noFileMsg = new RootMessage() { Body = new MessageBody() { Content = "" }, Attachments = new List<GraphMessageAttachment>(), HostedContents = new List<GraphHostedContent>() };
                string front = GetReplyText(attachment, true, noFileMsg);
                noFileMsg.Body.Content = front;
                if (noFileMsg.Attachments?.Count > 0)
                {
                    result.Attachments.AddRange(noFileMsg.Attachments);
                }
                if (noFileMsg.HostedContents?.Count > 0)
                {
                    result.HostedContents.AddRange(noFileMsg.HostedContents);
                }
                result.Body.Content = result.Body.Content.Replace(match.Value, noFileMsg.Body.Content);
            }

        }

        /// <summary>
        /// Builds the HTML card for a Slack attachment. Pretext comes above the bordered block.
        /// Inside it come a header, a title, the text (or the rendered blocks when there is no
        /// text), fields, and, when needFile is set, files converted into newRootMessage. An image
        /// follows when the image URL is not a Slack file link, and a footer with time when set.
        /// The caller merges newRootMessage's Attachments and HostedContents, and the returned
        /// string is the card itself.
        /// </summary>
        public string GetAttachmentText(Attachment attachment, bool needFile, RootMessage newRootMessage)
        {
            var builder = new StringBuilder();
            var preText = attachment.PreText;
            if (!string.IsNullOrEmpty(preText))
            {
                var markdowntext = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = preText, Type = "mrkdwn" };
                var prefix = RemoveMark(markdowntext?.ToHtml(SlackService));
                builder.Append($"{prefix}");
            }
            if (!string.IsNullOrEmpty(attachment.Color))
            {
                // TrimStart removes a leading '#', so both "#36a64f" and "36a64f" end up as
                // exactly one '#' followed by the hex value.
                builder.Append($"<div style=\"margin-top: 8px;border-left:4px solid #{WebUtility.HtmlEncode(attachment.Color.TrimStart('#'))};\">");
            }
            else
            {
                builder.Append($"<div style=\"margin-top: 8px;border-left:4px solid #d0d0d0;\">");
            }

            // Records whether no author line came from AuthorId or from the file's uploader. The
            // name, link and sub-name fallback below is used only while it stays true.
            var blank = true;

            var authorId = attachment.AuthorId;
            if (!string.IsNullOrEmpty(authorId))
            {
                var authorName = GetDestDisplayName(authorId);
                builder.Append($"<div style=\"font-size:15px;font-weight:900;padding:0 12px;\"><span style=\"font-weight:900;margin-right:3px;\">{authorName}</span></div>");
                blank = false;
            }
            else if (!string.IsNullOrEmpty(attachment.FileId))
            {
                // With no AuthorId but a FileId, the file is fetched, blocking on `.Result`, and
                // its uploader's display name becomes the header. A failed fetch or a
                // non-SCChatFile object leaves blank true.
                var fileItem = SlackBaseConverter.SCService.InitializeProperties(new SCChatFile(attachment.FileId)).Result;
                if (fileItem.Result == OperationResult.Success)
                {
                    var file = fileItem.DataObject as SCChatFile;
                    if (file != null)
                    {
                        var authorName = GetDestDisplayName(file.SlackFile.UserId);
                        builder.Append($"<div style=\"font-size:15px;font-weight:900;padding:0 12px;\"><span style=\"font-weight:900;margin-right:3px;\">{authorName}</span></div>");
                        blank = false;
                    }
                }
            }

            // The author fallback needs at least one of AuthorName, AuthorLink or AuthorSubName.
            // With a link, the name and the sub-name are both anchors to the same encoded URL.
            // Without one, they are bold spans.
            if (blank
                && (!string.IsNullOrEmpty(attachment.AuthorName)
                || !string.IsNullOrEmpty(attachment.AuthorLink)
                || !string.IsNullOrEmpty(attachment.AuthorSubName)))
            {
                if (!string.IsNullOrEmpty(attachment.AuthorLink))
                {
                    var authorLink = WebUtility.HtmlEncode(attachment.AuthorLink);
                    var authorName = $"<a style=\"text-decoration:none;color:black;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{authorLink}\" title=\"{authorLink}\">{WebUtility.HtmlEncode(attachment.AuthorName)}</a>";
                    builder.Append($"<div style=\"font-size:15px;padding:0 12px;\"><b>{authorName}</b>");
                    if (!string.IsNullOrEmpty(attachment.AuthorSubName))
                    {
                        var authorSub = $"<a style=\"text-decoration:none;color:black;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{authorLink}\" title=\"{authorLink}\">{WebUtility.HtmlEncode(attachment.AuthorSubName)}</a>";
                        builder.Append($"<span style=\"font-weight:900;\">{authorSub}</span>");
                    }
                    builder.Append($"</div>");
                }
                else
                {
                    builder.Append($"<div style=\"font-size:15px;font-weight:900;padding:0 12px;\"><span style=\"font-weight:900;margin-right:3px;\">{WebUtility.HtmlEncode(attachment.AuthorName)}</span>");
                    if (!string.IsNullOrEmpty(attachment.AuthorSubName))
                    {
                        builder.Append($"<span style=\"font-weight:900;color:black;\">{WebUtility.HtmlEncode(attachment.AuthorSubName)}</span>");
                    }
                    builder.Append($"</div>");

                }
            }
            else if (!string.IsNullOrEmpty(attachment.ServiceName))
            {
                // ServiceName is the header whenever the author fallback is not used: both when an
                // author was already found by id, and when no author fields are set at all.
                builder.Append($"<div style=\"font-size:15px;font-weight:900;padding:0 12px;\">{WebUtility.HtmlEncode(attachment.ServiceName)}</div>");
            }

            var titleUrl = attachment.TitleLink;
            var title = attachment.Title;
            string slackFile = "";
            // When TitleLink is a recognised Slack file link, its id is handed to the file link
            // handler. The title rendering below still runs, because slackFile stays empty.
            if (!string.IsNullOrEmpty(GetFileId(attachment.TitleLink)))
            {
                var fileId = GetFileId(attachment.TitleLink);
                slackFileLinkHandler.Process(fileId);
            }
            if (!string.IsNullOrEmpty(slackFile))
            {
                builder.Append(slackFile);
            }
            else if (!string.IsNullOrEmpty(title))
            {
                var text = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = title, Type = "mrkdwn" };
                if (!string.IsNullOrEmpty(attachment.TitleLink))
                {
                    text.Text = $"<{titleUrl}|{title}>";
                }

                builder.Append($"<div style=\"font-size:15px;font-weight:700;padding:0 12px;\">{text?.ToHtml(SlackService)}</div>");
            }
            else if (!string.IsNullOrEmpty(titleUrl))
            {
                // With only a link and no title, "<url>" is rendered, so the URL itself is the
                // link text.
                var text = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = $"<{titleUrl}>", Type = "mrkdwn" };
                builder.Append($"<div style=\"font-size:15px;font-weight:700;padding:0 12px;\">{text?.ToHtml(SlackService)}</div>");
            }
            // Text takes precedence: the blocks below are rendered only when the attachment has no
            // text.
            var attachtext = attachment.Text;
            if (!string.IsNullOrEmpty(attachtext))
            {
                var text = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = attachtext, Type = "mrkdwn" };
                var last = RemoveMark(text.ToHtml(SlackService));
                builder.Append($"<div  style=\"padding:0 12px;\">{ReplaceMentionString(last)}</div>");
            }
            //maybe use the blocks in attachment to get the file message
            //reference to https://api.slack.com/messaging/files
            else if (attachment.Blocks != null)
            {
                // Renders every non-file block of each nested message. Sections and context blocks
                // get a spacing style by replacing their leading "<div>" (5 characters): the first
                // section turns "<div>hi</div>" into "<div style=\"margin-bottom:
                // 4px;\">hi</div>". blank2 is reset for each nested message, so each message's
                // first section gets no top margin.
                foreach (var obj in attachment.Blocks)
                {
                    if (obj.Messages != null)
                    {
                        var blank2 = true;
                        foreach (var rtObj in obj.Messages.blocks)
                        {

                            if (!(rtObj is FileBlock))
                            {
                                //do not add align="justify" can support all html style(left / right ...)
                                var html = rtObj?.ToHtml(SlackService);
                                var prefix = string.Empty;
                                if (rtObj is SectionBlock)
                                {
                                    if (blank2)
                                    {
                                        prefix = "<div style=\"margin-bottom: 4px;\">";
                                    }
                                    else
                                    {
                                        prefix = "<div style=\"margin-top: 8px;margin-bottom: 4px;\">";
                                    }
                                }
                                else if (rtObj is ContextBlock)
                                {
                                    prefix = "<div style=\"margin-top: 4px;margin-bottom: 4px;\">";
                                }
                                if (!string.IsNullOrEmpty(prefix) && !string.IsNullOrEmpty(html) && html.StartsWith("<div>"))
                                {
                                    html = prefix + html.Substring(5);
                                }
                                builder.Append($"<div style=\"padding:0 12px;\">{ReplaceMentionString(html)}</div>");

                                blank2 = false;
                            }
                        }
                    }
                }
            }
            // All fields sit inside one container. Short fields are inline blocks at 50% width, so
            // two consecutive short fields share a row, while long fields take a full line. Titles
            // are HTML-encoded, and values are rendered from markdown with markers made into
            // anchors.
            if (attachment.Fields?.Count > 0)
            {
                var startDiv = "<div style=\"flex:1;padding:0 12px;word-wrap:break-word;width:100%;\">";
                foreach (var field in attachment.Fields)
                {
                    var text = field.Value;
                    if (!string.IsNullOrEmpty(text))
                    {
                        var md = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = field.Value, Type = "mrkdwn" };
                        text = RemoveMark(md.ToHtml(SlackService));
                    }
                    if (field.Short)
                    {

                        startDiv += "<div style=\"margin-bottom:4px;display:inline-block;vertical-align:top;width:50%;\">";
                    }
                    else
                    {
                        startDiv += "<div style=\"margin-bottom:4px;display:block;\">";
                    }
                    if (!string.IsNullOrEmpty(field.Title))
                    {
                        startDiv += "<div style=\"font-weight:700;\"><span>" + WebUtility.HtmlEncode(field.Title) + "</span></div>";
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        startDiv += "<div><span>" + text + "</span></div>";
                    }
                    startDiv += "</div>";
                }
                startDiv += "</div>";
                builder.Append(startDiv);
            }

            if (needFile)
            {
                // Before each file is converted, its download URL is refreshed from a fresh lookup
                // by id. This only happens when the URL is set, does not contain the "?t=xoxe-"
                // fragment, and the file has an id. Without an id, a Fail response is built
                // locally so no lookup is made. A lookup that returns something other than an
                // SCChatFile is logged and leaves the URL as it was.
                if (attachment.Files?.Count > 0)
                {
                    foreach (var file in attachment.Files)
                    {
                        if (!string.IsNullOrEmpty(file.UrlPrivateDownload) && !file.UrlPrivateDownload.Contains("?t=xoxe-"))
                        {
                            var refItem = !string.IsNullOrEmpty(file.Id) ? SlackService.InitializeProperties(new SCChatFile(file.Id)).Result : new OperationResponse<DataItem>(null) { Result = OperationResult.Fail, Message = "Current link has no file." };
                            if (refItem.Result != OperationResult.Fail)
                            {
                                if (refItem.DataObject.TryParseObject(out SCChatFile refFile))
                                {
                                    file.UrlPrivateDownload = refFile.SlackFile.UrlPrivateDownload;
                                }
                                else
                                {
                                    _logger.Warn($"Can not get file by file id:{file.Id}.");
                                }
                            }
                        }
                        CommonConverter.Convert(file, newRootMessage, new ConvertFilesToAttachment());
                    }

                    // newRootMessage's whole body is placed in the card, including whatever it
                    // held before this call, not just the files converted here.
                    builder.Append("<div style=\"font-size:15px;padding:0 12px;\">" + newRootMessage.Body.Content + "</div>");
                }
            }
            // Links recognised as Slack files are not inlined as images. The height and width
            // style is added only when ImageHeight is set, with ImageWidth inserted as given.
            if (string.IsNullOrEmpty(GetFileId(attachment.ImageUrl)) && !string.IsNullOrEmpty(attachment.ImageUrl))
            {
                builder.Append($"<div  style=\"padding:0 12px;\"><img {(!string.IsNullOrEmpty(attachment.ImageHeight) ? $"style=\"height: {WebUtility.HtmlEncode(attachment.ImageHeight)}px; width: {WebUtility.HtmlEncode(attachment.ImageWidth)}px\"" : "")} src=\"{WebUtility.HtmlEncode(attachment.ImageUrl)}\"></div>");
            }

            // Footer icon, rendered footer markdown and the attachment time, with the same
            // time-zone rule as SetMsgAsAttachment.
            if (!string.IsNullOrEmpty(attachment.Footer))
            {
                builder.Append($"<div style=\"padding:0 12px;font-size:12px;\">");
                if (!string.IsNullOrEmpty(attachment.FooterIcon))
                {
                    builder.Append($"<img style=\"margin-right:4px;vertical-align:middle;margin-bottom:3px;\" src=\"{WebUtility.HtmlEncode(attachment.FooterIcon)}\" width=\"16\" height=\"16\">");
                }
                var markdowntext = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = attachment.Footer, Type = "mrkdwn" };
                string footer = RemoveMark(markdowntext.ToHtml(SlackService));
                if (tcServiceDescriptor.TimeZone != null && !"UTC".EqualsIgnoreCase(tcServiceDescriptor.TimeZone.Id))
                {
                    builder.Append($"{footer} | {Util.SlackOfflineAPI.Utils.ToDateTime(attachment.Timestamp, tcServiceDescriptor.TimeZone).ToString()}");
                }
                else
                {
                    builder.Append($"{footer} | {Util.SlackOfflineAPI.Utils.ToDateTime(attachment.Timestamp).ToString()} (UTC)");
                }
                builder.Append($"</div>");
            }
            builder.Append($"</div>");
            return builder.ToString();
        }

        /// <summary>
        /// Replaces each `&lt;at&gt;` element in the HTML with the mention placeholder, formatted
        /// from the element's inner text. If the HTML has no such element, it is returned
        /// unchanged. Replacement works on the original string using each element's OuterHtml.
        /// </summary>
        public string ReplaceMentionString(string htmlBody)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(htmlBody);
            var mentions = doc.DocumentNode.SelectNodes("//at");
            if (mentions == null || mentions.Count == 0) return htmlBody;

            foreach (var mention in mentions)
            {
                var idname = mention.InnerText;
                htmlBody = htmlBody.Replace(mention.OuterHtml, ConversationPostFormat.MentionPlaceHolderFormat.FormatWithV1(idname));
            }

            return htmlBody;
        }

        /// <summary>
        /// Builds the card for a NormalMessage reply inside a grey-bordered block. Non-file blocks
        /// come first, then the author line from UserId (display name) or UserName (encoded), then
        /// the text rendered from markdown. When needFile is set, each file follows, converted into
        /// newRootMessage. Unlike GetAttachmentText, the blocks come before the author line and
        /// mentions are left as they are.
        /// </summary>
        public string GetReplyText(NormalMessage replyMessage, bool needFile, RootMessage newRootMessage)
        {
            var builder = new StringBuilder();

            builder.Append($"<div style=\"margin-top: 8px;border-left:4px solid #d0d0d0;\">");
            if (replyMessage.Blocks != null && replyMessage.Blocks.Count > 0)
            {
                // Counts rendered non-file blocks, starting at 1, so only a section that comes
                // first in the list gets the spacing style without a top margin.
                int blank = 1;
                foreach (var rtObj in replyMessage.Blocks)
                {
                    if (!(rtObj is FileBlock))
                    {
                        //do not add align="justify" can support all html style(left / right ...)
                        var html = rtObj?.ToHtml(SlackService);
                        var prefix = string.Empty;
                        if (rtObj is SectionBlock)
                        {
                            if (blank == 1)
                            {
                                prefix = "<div style=\"margin-bottom: 4px;\">";
                            }
                            else
                            {
                                prefix = "<div style=\"margin-top: 8px;margin-bottom: 4px;\">";
                            }
                        }
                        else if (rtObj is ContextBlock)
                        {
                            prefix = "<div style=\"margin-top: 4px;margin-bottom: 4px;\">";
                        }
                        if (!string.IsNullOrEmpty(prefix) && !string.IsNullOrEmpty(html) && html.StartsWith("<div>"))
                        {
                            html = prefix + html.Substring(5);
                        }
                        builder.Append("<div style=\"padding:0 12px;\">" + html + "</div>");
                        // The counter rises after every non-file block, not just sections, so a
                        // section that follows a context block still gets the top margin.
                        blank++;
                    }
                }
            }

            var userId = replyMessage.UserId;
            if (!string.IsNullOrEmpty(userId))
            {
                var authorName = GetDestDisplayName(userId);
                builder.Append("<div style=\"font-size:15px;font-weight:900;padding:0 12px;\"><span style=\"font-weight:900;margin-right:3px;\">" + authorName + "</span></div>");
            }
            else if (!string.IsNullOrEmpty(replyMessage.UserName))
            {
                builder.Append("<div style=\"font-size:15px;font-weight:900;padding:0 12px;\"><span style=\"font-weight:900;margin-right:3px;\">" + WebUtility.HtmlEncode(replyMessage.UserName) + "</span>");
                builder.Append("</div>");
            }

            if (!string.IsNullOrEmpty(replyMessage.Text))
            {
                var text = new Util.SlackOfflineAPI.Objects.MarkdownText() { Text = replyMessage.Text, Type = "mrkdwn" };
                var last = RemoveMark(text.ToHtml(SlackService));
                builder.Append("<div  style=\"padding:0 12px;\">" + last + "</div>");
            }

            if (needFile)
            {
                if (replyMessage.Files?.Count > 0)
                {
                    foreach (var file in replyMessage.Files)
                    {
                        // Slices off only the HTML this conversion appended: if the body was 40
                        // characters long before and the conversion adds 60, Substring(40) returns
                        // those 60. This needs newRootMessage.Body.Content to be non-null, which
                        // the callers ensure by starting with "". Skipped files are shown at
                        // normal weight and the others in bold.
                        var start = newRootMessage.Body.Content.Length;
                        var temp = CommonConverter.Convert(file, newRootMessage, new ConvertFilesToAttachment());
                        var added = newRootMessage.Body.Content.Substring(start);
                        if (temp.Status == Status.Skipped)
                        {
                            builder.Append("<div style=\"font-size:15px;padding:0 12px;\">" + added + "</div>");
                        }
                        else
                        {
                            builder.Append("<div style=\"font-size:15px;font-weight:900;padding:0 12px;\">" + added + "</div>");
                        }
                    }
                }
            }

            builder.Append($"</div>");
            return builder.ToString();
        }
        public void RemoveMark(RootMessage result)
        {
            //需要替换文本链接的内容
            var regexLink = new Regex("<mark:<<(?<Text>.*?)>mark>>", RegexOptions.IgnoreCase);
            //需要替换文本链接和分割线 和 title的
            var regexLink_Title = new Regex(@"<mark:<<(?<Text>.*?)\|DividingLine\|(?<Title>.*?)>mark>>", RegexOptions.IgnoreCase);
            //存储处理追的
            var lastretult = result.Body.Content;
            foreach (Match match in regexLink_Title.Matches(lastretult))
            {
                var url = match.Groups["Text"].Value;
                var title = match.Groups["Title"].Value;
                lastretult = lastretult.Replace(match.Value, $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{url}\" title=\"{url}\">{title}</a>");
            }
            // Any marker left over becomes an anchor whose href, tooltip and text are all the
            // wrapped value.
            foreach (Match match in regexLink.Matches(lastretult))
            {
                var url = match.Groups["Text"].Value;
                lastretult = lastretult.Replace(match.Value, $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{url}\" title=\"{url}\">{url}</a>");
            }
            result.Body.Content = lastretult;
        }

        /// <summary>
        /// String version of RemoveMark, with the same two passes in the same order. The card
        /// builders use it on rendered markdown so markers in attachment text, fields and footers
        /// become anchors.
        /// </summary>
        public string RemoveMark(string text)
        {
            //需要替换文本链接的内容
            var regexLink = new Regex("<mark:<<(?<Text>.*?)>mark>>", RegexOptions.IgnoreCase);
            //需要替换文本链接和分割线 和 title的
            var regexLink_Title = new Regex(@"<mark:<<(?<Text>.*?)\|DividingLine\|(?<Title>.*?)>mark>>", RegexOptions.IgnoreCase);
            //存储处理追的
            var lastretult = text;
            foreach (Match match in regexLink_Title.Matches(lastretult))
            {
                var url = match.Groups["Text"].Value;
                var title = match.Groups["Title"].Value;
                lastretult = lastretult.Replace(match.Value, $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{url}\" title=\"{url}\">{title}</a>");
            }
            foreach (Match match in regexLink.Matches(lastretult))
            {
                var url = match.Groups["Text"].Value;
                lastretult = lastretult.Replace(match.Value, $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{url}\" title=\"{url}\">{url}</a>");
            }
            return lastretult;
        }

        /// <summary>
        /// Entry point for one Slack attachment. An attachment with both Timestamp and ChannelId
        /// refers to a message. If the rendered parent message does not already contain that
        /// timestamp, the message is fetched and quoted through AddAttachmentFromAPI, and any
        /// marker still left is filled with the attachment card. Otherwise it is rendered directly
        /// by AddAttachmentAsUnknown. Returns the id-to-name pairs found in the attachment's text,
        /// which is empty for the direct branch or when there is no text.
        /// </summary>
        public Dictionary<string, string> AddAttachmentToRootMessage(Attachment attachment, RootMessage result, MessageBase message)
        {
            Dictionary<string, string> id_names = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(attachment.Timestamp) && !string.IsNullOrEmpty(attachment.ChannelId))
            {
                var front = message.ToHtml(SlackService);
                //现在的做法是笼统先匹配，如果可以匹配上就认为这是同一个message
                if (string.IsNullOrEmpty(front) || !front.Contains(attachment.Timestamp.Replace(".", "")))
                {
                    // Timestamp "1700000000.123456" is looked for as "1700000000123456", the form
                    // it takes after "/p" in an archive link. When it is absent, the referenced
                    // message is brought in through fromUrl.
                    GetInstance(SlackService).AddAttachmentFromAPI(result, attachment.FromUrl, attachment);
                }
                if (!string.IsNullOrEmpty(attachment.Text))
                {
                    // Collects the id-to-name pairs that IdNameReplace finds in the attachment
                    // text and copies them into the returned dictionary.
                    var cids = IdNameReplace.GetInstance(SlackService).GetCorrespondenceFromText(attachment.Text);
                    foreach (var i in cids)
                    {
                        id_names.Add(i.Key, i.Value);
                    }
                }
                // This also runs after AddAttachmentFromAPI, which has already filled one marker.
                // Here it acts only if another marker remains.
                GetInstance(SlackService).AddAttachmentAsUnfind(result, attachment);
            }
            else
            {
                // Without both Timestamp and ChannelId, the attachment is rendered from its own
                // fields and blocks.
                GetInstance(SlackService).AddAttachmentAsUnknown(result, attachment, message);
            }
            return id_names;
        }
    }
}
