/*
 * Prepares each source HTML chat for writing as its mapped destination chat plus the web tab that
 * shows the chat's page. For each chat it decides between updating the recorded tab and adding a
 * new one. Items whose destination chat cannot be used are reported as failed and left out.
 */
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public class TCHtmlChatPlugin : DataPlugin
    {
        private static readonly string oneDriverUserPartPattern = @"(?<=/personal/).+?(?=/Documents)";

        /// <summary>
        /// Hands the writer the destination chat of each source HTML chat with its HTML tab, which shows the chat's
        /// page ("name.html" of the HTML chat) written into the destination: the tab recorded for the chat is updated
        /// while it exists, otherwise a new one is added.
        /// </summary>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate || !(pluginContext is TCPluginContext context) || context.TCDataType != TCObjectLevel.HtmlChat || !(context.DataService is TCService service))
            {
                return;
            }

            var result = new List<DataItem>();
            // The original data may be a list of items or a single item; a single item is wrapped
            // in a one-element array so both take the same loop.
            foreach (var srcHtmlChat in context.OriginalDataObject as IEnumerable<DataItem> ?? new[] { context.OriginalDataObject as DataItem })
            {
                var destChat = new TCHtmlChat(service.Cache.GetMappedChatAsync(srcHtmlChat.Id).Result, service) { OriginalObject = srcHtmlChat };
                try
                {
                    var htmlTabId = (service.ReportCenter as TCReportCenter)?.HtmlChatMappingDBCache.FirstOrDefault(mapping => mapping.SrcId == srcHtmlChat.Id)?.HtmlTabId;
                    // A tab is looked up only when the destination chat exists and a tab id was
                    // recorded for the source chat. A recorded tab that is no longer on the chat
                    // yields null, so a new tab is added.
                    destChat.HtmlChatTab = destChat.Chat == null || htmlTabId == null ? null : service.Cache.GetChatTab(destChat.Id).Result.FirstOrDefault(tab => tab.Id == htmlTabId);
                    // This must run before the fallback tab below, because ActionType is chosen
                    // from whether a tab was found; it also throws when the chat is missing.
                    ProcessDestChat(destChat);
                    var pageUrl = service.GetMessageHtmlUrl(destChat.Chat, srcHtmlChat.Name + ".html");
                    destChat.HtmlChatTab = destChat.HtmlChatTab ?? new TeamsTab { DisplayName = srcHtmlChat.Name + ".html", TeamsAppId = "com.microsoft.teamspace.tab.web" };
                    // The tab shows the page at both its content URL and its website URL, and it
                    // is keyed to the destination chat id.
                    destChat.HtmlChatTab.Configuration = new TeamsTabConfiguration { EntityId = destChat.Id, ContentUrl = pageUrl, WebsiteUrl = pageUrl };
                    result.Add(destChat);
                }
                catch (OperationResponseException e)
                {
                    logger.Error($"Failed to get the destination chat of html chat:{srcHtmlChat.Name}, Detail:{e.Message}");
                    ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(srcHtmlChat, e.Response.Error));
                }
            }

            context.AfterDataObject = result;
        }

        private void ProcessDestChat(TCHtmlChat destChat)
        {
            // When the service account has left the chat, certificate credentials let EnsureChat
            // restore access, and the call blocks until it completes. With any other credential
            // type the chat fails with TCMissingSAUser.
            if (destChat.Chat != null && destChat.Chat.IsSALeaved)
            {
                if (destChat.TCService.Credential.CredentialType == Wrapper.Teams.CredentialType.Certificate)
                {
                    destChat.Chat.EnsureChat().Wait();
                }
                else
                {
                    throw new OperationResponseException(new OperationResponse<DataItem>(destChat,  TCErrorCode.TCMissingSAUser));
                }
            }

            if (destChat.Chat == null)
            {
                throw new OperationResponseException(new OperationResponse<DataItem>(destChat, TCErrorCode.TCMissingSAUser));
            }

            if (destChat.HtmlChatTab != null)
            {
                logger.Debug($"Got destination chat tab:{destChat.HtmlChatTab.Id}");
                destChat.ActionType = ActionType.Update;
            }
            else
            {
                logger.Debug($"Didn't get destination chat tab");
                destChat.ActionType = ActionType.Add;
            }
        }

        private string GetHost(string fullUrl)
        {
            Uri resultUrl = new Uri(fullUrl);
            return resultUrl.GetLeftPart(UriPartial.Authority);
        }
    }
}
