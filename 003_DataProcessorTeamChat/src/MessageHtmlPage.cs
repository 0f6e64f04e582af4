using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using RalmeNo.GCommon;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    /// <summary>
    /// The page building the three message HTML plugins share: per source page of the chat, the messages posted or
    /// edited since the page's last sync token are added to the page written before (Update), or to a new page (Add).
    /// A page with nothing new is left out.
    /// </summary>
    internal static class MessageHtmlPage
    {
        private const string pageStart = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><title>{0}</title><style>body{{font-family:'Segoe UI',sans-serif;font-size:14px;}}.message{{padding:8px 0;border-bottom:1px solid #edebe9;}}.time{{color:#616161;margin-left:1rem;}}.quote{{border-left:3px solid #c8c6c4;margin:4px 0;padding-left:8px;color:#424242;}}</style></head><body>";
        private const string pageEnd = "</body></html>";
        private const string messageHeader = "<div class=\"header\"><b>{0}</b><span class=\"time\">{1}</span></div>";
        private static readonly AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// appendMessages(source page, destination chat, last sync time, the time as the page's GetMessages takes it or
        /// null when the page was not written, body) appends the page's new messages and returns false when there is none.
        /// </summary>
        internal static List<DataItem> Build<TPage>(TCPluginContext context, DataContainer srcChat, Func<TPage, TCChat, DateTime, string, StringBuilder, bool> appendMessages) where TPage : DataItem
        {
            var result = new List<DataItem>();
            var service = context.TCService;
            var dstChat = service.Cache.GetMappedChatAsync(srcChat.Id).Result;
            foreach (var messageHtml in ((IEnumerable<DataItem>)context.OriginalDataObject).OfType<TPage>())
            {
                if (dstChat == null)
                {
                    logger.Error($"Can not get the destination chat of {srcChat.Id} for message html:{messageHtml.Name}.");
                    ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(messageHtml, TCErrorCode.ChatNotFound));
                    continue;
                }

                try
                {
                    // Written before: the earlier page gets the messages that are new since its sync token.
                    var earlierPage = service.GetMessageHtml(dstChat, messageHtml.Name);
                    var isWritten = CommonCache.ChatMigrationHistories.TryGetValue(messageHtml.UniqueId, out ChatMigrationHistory history) && earlierPage.Content != null;
                    var lastMessageTime = isWritten ? history.LastHtmlMigrateDateTime : DateTime.MinValue;
                    var body = new StringBuilder();
                    if (!appendMessages(messageHtml, dstChat, lastMessageTime, isWritten ? lastMessageTime.ToString("o") : null, body))
                    {
                        logger.Info($"No new message for message html:{messageHtml.Name}.");
                        continue;
                    }

                    var endIndex = isWritten ? earlierPage.Content.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase) : -1;
                    result.Add(new TCMessageHtml(messageHtml.Name, service, dstChat)
                    {
                        Content = !isWritten ? string.Format(pageStart, WebUtility.HtmlEncode(srcChat.Name)) + body + pageEnd
                            : endIndex < 0 ? earlierPage.Content + body : earlierPage.Content.Insert(endIndex, body.ToString()),
                        OriginalObject = messageHtml,
                        ActionType = isWritten ? ActionType.Update : ActionType.Add
                    });
                }
                catch (Exception e)
                {
                    logger.Error($"Failed to convert message html:{messageHtml.Name}, Detail:{e}");
                    ReportCenter.Instance.RecordFailedReport(e.GetOperationResponse<DataItem, TCErrorCode>(messageHtml));
                }
            }

            return result;
        }

        /// <summary>
        /// Appends one message: its header, subject, importance line and content, with its attachment links in place
        /// and its hosted images inlined, as the page is one file.
        /// </summary>
        internal static void AppendMessage(StringBuilder body, ConversationItem item, string content, string subject, string importance = null)
        {
            foreach (var link in (item as ConversationHtml)?.AttachmentLink ?? new Dictionary<string, string>())
            {
                var placeholder = $"<attachment id=\"{link.Key}\"></attachment>";
                content = content.Contains(placeholder) ? content.Replace(placeholder, link.Value) : content + link.Value;
            }
            item.HostedContents.ForEach(hosted => content = content.Replace($"../hostedContents/{hosted.TemporaryId}/$value", $"data:{hosted.ContentType};base64,{hosted.ContentBytes}"));
            body.Append("<div class=\"message\">").Append(item.ToChatString(messageHeader, false, false));
            body.Append(string.IsNullOrEmpty(subject) ? string.Empty : "<div class=\"subject\"><b>" + WebUtility.HtmlEncode(subject) + "</b></div>");
            body.Append(importance ?? string.Empty);
            body.Append(content).Append("</div>");
        }

        /// <summary>
        /// Appends converted items in the given order, each rendered through generate; a reply posted apart from its
        /// thread shows the messages it replies to, rendered through generateReply, as quotes.
        /// </summary>
        internal static void AppendConversations(StringBuilder body, IEnumerable<ConversationItem> items, Func<ConversationItem, GraphMessage> generate, Func<ConversationItem, GraphMessage> generateReply)
        {
            foreach (var item in items)
            {
                using (item)
                {
                    var graphMessage = generate(item);
                    var content = graphMessage.Body.Content;
                    foreach (var quoted in (item as ConversationReply)?.ReplyToMessage ?? new List<ConversationItem>())
                    {
                        content = Quote(generateReply(quoted).Body.Content) + content;
                    }
                    AppendMessage(body, item, content, graphMessage.Subject);
                }
            }
        }

        internal static string Quote(string html)
        {
            return "<div class=\"quote\">" + html + "</div>";
        }
    }
}
