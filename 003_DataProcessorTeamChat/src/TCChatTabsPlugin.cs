/*
 * Rebuilds chat tabs read from a source chat into tab creation requests for the mapped destination
 * chat before they are written, and records source-to-destination tab web URLs after a write
 * succeeds. BeforeWrite narrows the plugin context to chat-tab data and hands the item list to
 * Convert. Convert resolves the destination chat, builds per-member URL replacement pairs through
 * GenerateReplaceMappings, and then builds a TeamTabCreationInfo for each supported app ID by
 * rewriting its URLs. Each built tab goes through IsMigrate, which compares it with the tabs
 * already in the destination chat to choose add, replace or skip and to avoid name clashes.
 * IsMigrate and AfterWrite both fill the shared TabMapping cache, keyed by source tab ID.
 */
using Data.Processor.Plugin;
using Data.Processor.TeamChat;
using Data.Wrapper;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.GCommon.Utility;
using Data.Wrapper.Resource;
using Newtonsoft.Json;
using System.Web;
using System.Text.RegularExpressions;
using RalmeNo.GCommon.Contract.SharePointBrowser;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    /// <summary>
    /// Write-pipeline plugin that only acts on TCPluginContext instances whose data type is
    /// ChatTab; any other context passes through unchanged.
    /// </summary>
    public class TCChatTabsPlugin : DataPlugin
    {
        /// <summary>
        /// Source-to-destination string pairs built from chat members by GenerateReplaceMappings
        /// and applied to every content URL in Convert. No code in this class removes entries, so
        /// pairs added by one Convert call are still present in later calls on the same instance.
        /// </summary>
        protected Dictionary<string, string> replaceMapping = new Dictionary<string, string>();

        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            // Each guard returns without touching AfterDataObject, so a context that fails any
            // check keeps whatever data object it already carried.
            if (pluginContext.IsTerminate) { return; }

            if (!(pluginContext is TCPluginContext)) { return; }


            TCPluginContext pc = pluginContext.ParseObject<TCPluginContext>();

            if (pc.TCDataType != TCDataType.ChatTab) { return; }


            if (!(pc.OriginalDataObject is IEnumerable<DataItem>)) { return; }

            logger.Debug("Start to process plugin for chat tabs, chat name:" + pc.Parent?.Name);

            // The list is materialized before Convert runs because Convert indexes into it and
            // reads its Count.
            pc.AfterDataObject = Convert(pc.OriginalDataObject.ParseObject<IEnumerable<DataItem>>().ToList(), pc.TCService);
        }

        /// <summary>
        /// Returns only the tabs that should be written. Tabs that are unsupported, skipped as
        /// already present, or failing are left out of the list and recorded through ReportCenter
        /// instead. An empty input, or a first item that is not a TCChatTab, gives an empty list.
        /// </summary>
        public List<DataItem> Convert(List<DataItem> sourceChatTabs, TCService currentService)
        {
            var resultList = new List<DataItem>();

            TCChat destTCChat = null;

            if (sourceChatTabs.Count > 0)
            {
                // The first tab stands for the whole batch: its ParentUniqueId picks the
                // destination chat and the member list, so every item is assumed to come from the
                // same chat.
                var sourceTCChat = sourceChatTabs.FirstOrDefault() as TCChatTab;

                if (sourceTCChat == null)
                {
                    return resultList;
                }

                // Blocks on the async cache lookup. The replace mappings are generated even when
                // this returns null, before the null check below.
                destTCChat = currentService.Cache.GetMappedChatAsync(sourceTCChat?.ParentUniqueId).Result;

                GenerateReplaceMappings(sourceTCChat, currentService);

                if (destTCChat == null)
                {
                    logger.Error("Failed to get destination chat by source ID:" + sourceTCChat?.Parent?.Id + ".");
                    return resultList;
                }

                // The lazy group captures the text between an '@' and the next dot, which
                // GetTenant uses as the tenant name.
                var regex = new Regex("@(.*?)\\.");
                var destTenantName = GetTenant(regex, destTCChat.FullPath).ToLower();
                var sourceTenantName = string.Empty;

                if(sourceChatTabs.Count>0)
                {
                    sourceTenantName = GetTenant(regex, sourceChatTabs[0].FullPath).ToLower();
                    logger.Info($"Chat :{sourceTCChat?.ParentUniqueId}, source chat tab count : {sourceChatTabs.Count}.");
                }

                var destsharepointUrl = "https://" + destTenantName + ".sharepoint.com";
                var sourceSharepointUrl = "https://" + sourceTenantName + ".sharepoint.com";

                // Tabs already present in the destination chat. IsMigrate uses them to detect
                // earlier copies and name clashes.
                var destExistTabs = currentService.Cache.GetChatTab(destTCChat.Id).Result;

                logger.Info($"Dest chat id :{destTCChat.Id}, exist tabs count :{destExistTabs.Count}");

                // Trimmed of slashes and only tested for emptiness below. An empty value makes
                // every notebook-type tab fail.
                var myPrefix = currentService.Cache.ChatUser.User.MySiteUrl.IsNullOrEmpty() ? "": currentService.Cache.ChatUser.User.MySiteUrl.Trim('/');
                foreach (var sourceItem in sourceChatTabs)
                {
                    try
                    {
                        var sourceTab = sourceItem.ParseObject<TCChatTab>();

                        logger.Info("Start to restore the source tab:" + sourceItem.Id + "," + sourceItem.DisplayName + ".");

                        // Destination tab names are capped at 128 characters. For example, a
                        // 130-character name keeps its first 128, and the log line below notes the
                        // cut.
                        var displayName = sourceTab.CurrentChatTab.DisplayName.Length > 128 ? sourceTab.CurrentChatTab.DisplayName.Substring(0,128):sourceTab.CurrentChatTab.DisplayName;
                        if (sourceTab.CurrentChatTab.DisplayName.Length > 128)
                        {
                            logger.Info($"Source tab name {sourceTab.CurrentChatTab.DisplayName} longger than 128, will substring it as {displayName}.");
                        }
                        // OriginalObject keeps the source item so IsMigrate and AfterWrite can
                        // reach the source tab ID and parent ID later.
                        var destTabItem = new TCChatTab(new TeamsTab() { DisplayName = displayName, TeamsAppId = sourceTab.CurrentChatTab.TeamsApp.Id },
                              currentService, destTCChat)
                        { OriginalObject = sourceItem };

                        var teamsAppId = sourceTab.CurrentChatTab.TeamsApp.Id;
                        TeamTabCreationInfo teamTabCreationInfo = null;
                        // Each case fills teamTabCreationInfo. The default case leaves it null,
                        // which keeps the tab out of the result list.
                        switch (sourceTab.CurrentChatTab.TeamsApp.Id)
                        {
                            case "com.microsoft.teamspace.tab.web":
                                teamTabCreationInfo = new TeamTabCreationInfo
                                {
                                    DisplayName = displayName,
                                    TeamsAppId = string.Format(TCConstant.TeamTabAppUrl, teamsAppId),
                                    Configuration = new TeamsTabConfiguration
                                    {
                                        ContentUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(sourceTab.CurrentChatTab.Configuration.ContentUrl),
                                        WebsiteUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(sourceTab.CurrentChatTab.Configuration.WebsiteUrl),
                                    }
                                };
                                break;
                            case "0d820ecd-def2-4297-adad-78056cde7c78":
                                teamTabCreationInfo = new TeamTabCreationInfo
                                {
                                    DisplayName = displayName,
                                    TeamsAppId = $"https://graph.microsoft.com/v1.0/appCatalogs/teamsApps/{teamsAppId}",
                                    Configuration = new TeamsTabConfiguration
                                    {
                                        EntityId = teamsAppId
                                    }
                                };
                                #region Replace my url  
                                // The continue applies to the foreach, so this tab is reported as
                                // failed and the loop moves on to the next source tab.
                                if (myPrefix.IsNullOrEmpty())
                                {               
                                    ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(sourceTab, TCErrorCode.TCUserMysiteNotFound));
                                    continue;
                                }
                                // The random GUID temporarily stands in for every encoded
                                // ampersand ("%26") so that Split('&') below breaks the query only
                                // at real parameter separators. The GUID is turned back into "%26"
                                // afterwards.
                                var guid = Guid.NewGuid().ToString();
                                teamTabCreationInfo.Configuration.ContentUrl = sourceTab.CurrentChatTab.Configuration.ContentUrl.Replace("%26", guid);
                                // Everything after the first '?' is split into parameters, and the
                                // first one containing "notebookSelfUrl=" (ignoring case) is
                                // picked. If there is no '?', IndexOf gives -1 and the whole URL
                                // is scanned.
                                var mypageurl = teamTabCreationInfo.Configuration.ContentUrl.Substring(
                                    teamTabCreationInfo.Configuration.ContentUrl.IndexOf('?') + 1).Split('&').ToList().Where(s => s.ContainsIgnoreCase("notebookSelfUrl=")).FirstOrDefault();
                                if (!string.IsNullOrEmpty(mypageurl))
                                {
                                    // The parameter is removed only when an '&' comes before it;
                                    // as the first query parameter it stays in place.
                                    teamTabCreationInfo.Configuration.ContentUrl = teamTabCreationInfo.Configuration.ContentUrl
                                        .Replace($"&{mypageurl}", "");
                                }
                                // Restores the encoded ampersands and moves the SharePoint host
                                // from the source tenant to the destination tenant.
                                teamTabCreationInfo.Configuration.ContentUrl = teamTabCreationInfo.Configuration.ContentUrl.Replace(guid, "%26").Replace(sourceSharepointUrl, destsharepointUrl);
                                #endregion

                                break;
                            case "d7958adf-f419-46fa-941b-1b946497ef84":
                            case "1c256a65-83a6-4b5c-9ccf-78f8afb6f1e8":
                            case "3e0a4fec-499b-4138-8e7c-71a9d88a62ed":
                            case "d7958adf-f419-46fa-941b-1b946497ef95":
                                teamTabCreationInfo = new TeamTabCreationInfo
                                {
                                    DisplayName = displayName,
                                    TeamsAppId = string.Format(TCConstant.TeamTabAppUrl, teamsAppId),
                                    Configuration = new TeamsTabConfiguration
                                    {
                                        EntityId = teamsAppId,
                                        ContentUrl = sourceTab.CurrentChatTab.Configuration.ContentUrl,
                                        WebsiteUrl = string.Format(TCConstant.TeamTabWebUrl, teamsAppId),
                                        RemoveUrl = string.Format(TCConstant.TeamTabRemoveUrl, teamsAppId)
                                    }
                                };
                                // Uri.Query keeps its leading '?', so index 0 includes it. The
                                // entity data is read from the third parameter (index 2), and
                                // fewer than three parameters throws into the catch below.
                                var queryParts = new Uri(sourceTab.CurrentChatTab.Configuration.ContentUrl).Query.Split('&').ToList();
                                // The first 12 characters of that parameter are dropped, and the
                                // remainder is URL-decoded and parsed as a FileTabEntity JSON
                                // object.
                                var fileTabEntity = JsonConvert.DeserializeObject<FileTabEntity>(HttpUtility.UrlDecode(queryParts[2].Substring(12)));
                                var objectUrl = fileTabEntity.ObjectUrl.Replace("%27", "'");
                                // The object URL has "%27" turned back into quotes, is encoded so
                                // ReplaceManager sees it in encoded form, and is then decoded
                                // again after replacement.
                                fileTabEntity.ObjectUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(HttpUtility.UrlEncode(objectUrl));
                                fileTabEntity.ObjectUrl = HttpUtility.UrlDecode(fileTabEntity.ObjectUrl);
                                if (!string.IsNullOrEmpty(fileTabEntity.FileName))
                                {
                                    fileTabEntity.FileName = fileTabEntity.FileName.Replace(" ", "%20");
                                }
                                // DocId and DriveId are cleared so the serialized entity carries
                                // no source document or drive identifiers.
                                fileTabEntity.DocId = null;
                                fileTabEntity.DriveId = null;
                                var entityJson = JsonConvert.SerializeObject(fileTabEntity);
                                // The rewritten entity is encoded and put back in place of the
                                // original encoded text, so the rest of the content URL stays as
                                // it was.
                                teamTabCreationInfo.Configuration.ContentUrl = sourceTab.CurrentChatTab.Configuration.ContentUrl.Replace(queryParts[2].Substring(12), HttpUtility.UrlEncode(entityJson));
                                break;
                            case "com.microsoft.teamspace.tab.file.staticviewer.pdf":
                            case "com.microsoft.teamspace.tab.file.staticviewer.word":
                            case "com.microsoft.teamspace.tab.file.staticviewer.excel":
                            case "com.microsoft.teamspace.tab.file.staticviewer.powerpoint":
                            case "com.microsoft.teamspace.tab.file.staticviewer.visio":
                                teamTabCreationInfo = new TeamTabCreationInfo
                                {
                                    DisplayName = displayName,
                                    TeamsAppId = string.Format(TCConstant.TeamTabAppUrl, teamsAppId),
                                    Configuration = new TeamsTabConfiguration
                                    {
                                        EntityId = sourceTab.CurrentChatTab.TeamsApp.Id == "com.microsoft.teamspace.tab.file.staticviewer.pdf" ? "" : teamsAppId,
                                        ContentUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(sourceTab.CurrentChatTab.Configuration.ContentUrl),
                                        RemoveUrl = null,
                                        WebsiteUrl = null
                                    }
                                };
                                break;
                            default:
                                logger.Warn(string.Format("We do not support the Tab name :{0},type :{1}.", sourceTab, sourceTab.CurrentChatTab.TeamsApp.Id));
                                // Unsupported app IDs are reported as skipped, not failed, and
                                // produce no creation info.
                                ReportCenter.Instance.RecordSkipReport(sourceTab, null, Resources.TC_SkipByItemProperty, "TC_SkipByItemProperty");
                                break;
                        }

                        if (teamTabCreationInfo != null)
                        {
                            // In the two US Government clouds, commercial hosts are moved to their
                            // government counterparts. In every other environment the government
                            // hosts are moved back, so a tab copied between clouds points at hosts
                            // for the destination cloud.
                            if (currentService.Credential.AADEnvironment.Equals(AveAzureCloudInstance.AzureUsGovernment) || currentService.Credential.AADEnvironment.Equals(AveAzureCloudInstance.AzureUsGovernmentDoD))
                            {
                                teamTabCreationInfo.Configuration.ContentUrl = teamTabCreationInfo.Configuration.ContentUrl
                                    .Replace("www.microsoft365.com", "www.office365.us")
                                    .Replace("www.office.com", "www.office365.us")
                                    .Replace("https://www.onenote.com", "https://onenote.osi.office365.us");
                            }
                            else
                            {
                                teamTabCreationInfo.Configuration.ContentUrl = teamTabCreationInfo.Configuration.ContentUrl
                                   .Replace("www.office365.us", "www.microsoft365.com")
                                   .Replace("https://onenote.osi.office365.us", "https://www.onenote.com");
                            }

                            // The member-based pairs in replaceMapping run after the host rewrite,
                            // so they apply to the final form of the URL.
                            teamTabCreationInfo.Configuration.ContentUrl = TMSingleBase<ReplaceManager>.Instance.ReplaceUrl(teamTabCreationInfo.Configuration.ContentUrl, this.replaceMapping);

                            // For the notebook app, a government "officeunihost" launch URL is
                            // rebuilt as a TabContent URL. Five parameters are kept from the old
                            // URL and followed by a fixed set of Teams placeholder parameters. A
                            // missing parameter concatenates as an empty string, which leaves an
                            // empty slot between ampersands.
                            if (sourceTab.CurrentChatTab.TeamsApp.Id == "0d820ecd-def2-4297-adad-78056cde7c78" && teamTabCreationInfo.Configuration.ContentUrl.Contains("https://www.office365.us/launch/onenote/officeunihost/teams"))
                            {
                                var udic = teamTabCreationInfo.Configuration.ContentUrl.Split('&').ToList();
                                teamTabCreationInfo.Configuration.ContentUrl = @"https://onenote.osi.office365.us/teams/TabContent?notebookSource=Link&"
                                                                               + udic.Where(p => p.Contains("oneNoteWebUrl=")).FirstOrDefault()
                                                                    + "&" + udic.Where(p => p.Contains("notebookName=")).FirstOrDefault()
                                                                    + "&" + udic.Where(p => p.Contains("createdTeamType=")).FirstOrDefault()
                                                                    + "&" + udic.Where(p => p.Contains("oneNoteClientUrl=")).FirstOrDefault()
                                                                    + "&" + udic.Where(p => p.Contains("notebookIsDefault=")).FirstOrDefault()
                                                                    + "&ui={locale}&tenantId={tid}&upn={userPrincipalName}&groupId={groupId}&theme={theme}&entityId={entityId}&subEntityId={subEntityId}&sessionId={sessionId}&ringId={ringId}&teamSiteUrl={teamSiteUrl}&channelType={channelType}&trackingId={appSessionId}&hostClientType={hostClientType}";
                            }

                            destTabItem.CreationInfo = teamTabCreationInfo;
                            // IsMigrate may change the ActionType, Id and CreationInfo of
                            // destTabItem. A false result means the tab is already present and has
                            // been reported as skipped.
                            if (!IsMigrate(destTabItem, destExistTabs))
                            {
                                continue;
                            }
                            resultList.Add(destTabItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception on one tab is logged and recorded as a failure for that
                        // source item, and the loop continues with the remaining tabs.
                        logger.Error("Generate tab " + sourceItem.Id + "," + sourceItem.DisplayName + " failed, " + ex.ToString());
                        var result = ex.GetOperationResponse<DataItem, TCErrorCode>(sourceItem);
                        ReportCenter.Instance.RecordFailedReport(result);
                    }
                }
            }

            return resultList;
        }

        private string GetSourceReplaceURL(string sourceUrl, string startPrefix)
        {
            string replace = string.Empty;
            try
            {
                replace = sourceUrl.Substring(startPrefix.Length, sourceUrl.Length - startPrefix.Length);
                replace = HttpUtility.UrlEncode(replace).Replace("%3a", "%3A").Replace("%2f", "%2F");
                replace = string.Format("{0}{1}", startPrefix, replace);
            }
            catch (Exception ex)
            {
                logger.Warn("Get Source Replace Url occurred an error " + ex.ToString());
            }

            return replace;
        }
        
        /// <summary>
        /// Sets chatTab.ActionType (Add, Replace or Skip) and returns false only for Skip. With no
        /// existing destination tabs the tab stays Add with its name unchanged. Otherwise a tab
        /// found through the mapping database becomes Skip unless its content URL, name or final
        /// domain differ, and then it becomes Replace.
        /// </summary>
        public bool IsMigrate(TCChatTab chatTab, List<TeamsTab> destExistTabs)
        {
            bool isMigrate = true;
            chatTab.ActionType = ActionType.Add;
            if (destExistTabs?.Count > 0)
            {
                var orgOriginalChat = chatTab.OriginalObject.ParseObject<TCChatTab>();
                // The mapping-database key joins the source parent's unique ID with the source tab
                // ID, with no separator.
                var srcuniqueId = $"{orgOriginalChat.ParentUniqueId}{orgOriginalChat.Id}";
                TeamsTab destTab = null;                
                var isChangeTabName = true;
                var tempName = chatTab.CreationInfo.DisplayName.Trim();
                if(CommonCache.ChatTabsMappingDBCache.ContainsKey(srcuniqueId))
                {
                    destTab = destExistTabs.FirstOrDefault(sub => string.Equals(sub.Id, CommonCache.ChatTabsMappingDBCache[srcuniqueId].DestId, StringComparison.OrdinalIgnoreCase));
                    
                    if (destTab != null)
                    {
                        chatTab.ActionType = ActionType.Skip;
                        // When no mapped destination tab is found, this stays true, so new tabs
                        // are always checked for name clashes below.
                        isChangeTabName = !string.Equals(destTab.DisplayName, tempName);
                        if(!string.IsNullOrEmpty(destTab.Configuration.ContentUrl))
                        {
                            // Web tabs are matched when the destination has no EntityId. Other
                            // tabs are matched when the source app ID contains the destination
                            // EntityId. Either match switches to Replace if the content URL
                            // differs (ignoring case) or the name changed.
                            if(string.IsNullOrEmpty(destTab.Configuration.EntityId) && string.Equals(orgOriginalChat.CurrentChatTab.TeamsApp.Id, "com.microsoft.teamspace.tab.web"))
                            {
                                if (!destTab.Configuration.ContentUrl.EqualsIgnoreCase(chatTab.CreationInfo.Configuration.ContentUrl) || isChangeTabName)
                                {
                                    chatTab.ActionType = ActionType.Replace;
                                }
                            }
                            else if (!string.IsNullOrEmpty(orgOriginalChat.CurrentChatTab.TeamsApp.Id) && destTab.Configuration.EntityId != null && orgOriginalChat.CurrentChatTab.TeamsApp.Id.Contains(destTab.Configuration.EntityId, StringComparison.OrdinalIgnoreCase))
                            {
                                if (!destTab.Configuration.ContentUrl.EqualsIgnoreCase(chatTab.CreationInfo.Configuration.ContentUrl) || isChangeTabName)
                                {
                                    chatTab.ActionType = ActionType.Replace;
                                }
                            }
                            // A tab still marked Skip is replaced when the new content URL
                            // contains the configured final domain but the existing destination
                            // tab's URL does not.
                            if(chatTab.ActionType != ActionType.Replace && !string.IsNullOrEmpty(chatTab.TCService.TCServiceDescriptor.FinalDomain)
                                && !destTab.Configuration.ContentUrl.Contains(chatTab.TCService.TCServiceDescriptor.FinalDomain) 
                                && chatTab.CreationInfo.Configuration.ContentUrl?.Contains(chatTab.TCService.TCServiceDescriptor.FinalDomain) == true)
                            {
                                chatTab.ActionType = ActionType.Replace;
                            }
                        }
                    }
                }

                // Adds "(1)" until the name is unused. For example, "Notes" becomes "Notes(1)",
                // and if that exists too, "Notes(1)(1)". Skipped tabs whose name is unchanged
                // never enter this loop.
                while (isChangeTabName && destExistTabs.Exists(sub => sub.DisplayName == tempName))
                {
                    tempName += "(1)";
                }

                switch (chatTab.ActionType)
                {
                    case ActionType.Replace:
                        // Replace targets the existing destination tab by ID. The new creation
                        // info omits TeamsAppId and keeps only the name and configuration.
                        TMSingleBase<TCMappingCache>.Instance.TabMapping[orgOriginalChat.Id] = destTab?.WebUrl;
                        chatTab.Id = destTab?.Id;
                        chatTab.CreationInfo = new TeamTabCreationInfo
                        {
                            DisplayName = tempName,
                            Configuration = chatTab.CreationInfo.Configuration
                        };
                        break;
                    case ActionType.Skip:
                        // Skipped tabs still map the source tab ID to the existing destination
                        // tab's web URL.
                        TMSingleBase<TCMappingCache>.Instance.TabMapping[orgOriginalChat.Id] = destTab?.WebUrl;
                        isMigrate = false;
                        ReportCenter.Instance.RecordSkipReport(orgOriginalChat, null, "", "");
                        break;
                    case ActionType.Add:
                        chatTab.CreationInfo.DisplayName = tempName;
                        break;
                }
            }
            return isMigrate;
        }

        public string GetTenant(Regex regex, string path)
        {
            var tenantName = string.Empty;
            // get Prefix tenant Name https://1234.sharepoint.com
            foreach (Match match in regex.Matches(path))
            {
                tenantName = match.Groups["1"].Value;
            }
            return tenantName;
        }

        /// <summary>
        /// Fills the replace mapping from the source chat members to their mapped destination users.
        /// </summary>
        private void GenerateReplaceMappings(TCChatTab srcTab, TCService currentService)
        {
            // Members are looked up by the source tab's parent unique ID. If the chat has no
            // cached member list, no pairs are added.
            if (currentService.ChatMembersCache.TryGetValue(srcTab.ParentUniqueId, out var orgChatUsers))
            {
                foreach (var userItem in orgChatUsers)
                {
                    try
                    {
                        UserReplaceItem orgUserInfo = null;
                        UserReplaceItem destUserInfo = null;
                        // The source user comes from the source service's cache and the
                        // destination user from the user mapping handler. Either can stay null
                        // when not found, and both are passed to GetReplaceMapping as they are.
                        var orgUser = ((TCItem)srcTab).TCService.Cache.GetSingleUserAsync(userItem.Id, UserProperty.None).GetAwaiter().GetResult()
                            .ParseObject<User>();
                        if (orgUser != null)
                        {
                            orgUserInfo = new UserReplaceItem(orgUser, ((TCItem)srcTab).TCService);
                        }

                        var simpleUser =
                            TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(userItem.Id);
                        if (simpleUser.Result != OperationResult.Error)
                        {
                            var destUserId = simpleUser.DataObject.Id;

                            destUserInfo = new UserReplaceItem(simpleUser.DataObject, currentService);
                        }

                        var mapping = TMSingleBase<ReplaceManager>.Instance.GetReplaceMapping(orgUserInfo, destUserInfo);
                        foreach (var item in mapping)
                        {
                            // Dictionary.Add throws on a key already present. The catch below then
                            // logs it, and that member's remaining pairs are not added.
                            replaceMapping.Add(item.Key, item.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(string.Format("An error occurred while getting user mapping for user:{0},Detail:{1}",
                            userItem.DisplayName, ex));
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the write. For a successful response whose data is a chat tab, it maps the
        /// source tab ID to the created tab's web URL, the same cache that IsMigrate fills for
        /// replaced and skipped tabs.
        /// </summary>
        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate) { return; }
            if (pluginContext.OriginalDataObject is OperationResponse operationResponse && (operationResponse.Result == OperationResult.Success))
            {
                if (operationResponse.GetData() is TCChatTab chatTab)
                {
                    TMSingleBase<TCMappingCache>.Instance.TabMapping[chatTab.OriginalObject.Id] = chatTab.CurrentChatTab?.WebUrl;
                }
            }
        }
    }
}
