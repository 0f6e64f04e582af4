/*
 * Turns a batch of source Slack chat members into destination chat members ready to be written. It
 * runs only for a TCPluginContext of type SCChatMemberAll when the context is not terminated and
 * TCService.TopLevelFailed is false. Each member needs its parent chat mapped in TCMappingCache. A
 * non-chat-user member whose chat is still posting messages is parked in ChatMembersCache instead
 * of being converted. The others are resolved through TCUserMappingHandler, and failures, skips
 * and exceptions go to ReportCenter. Resolved members become TCMember objects marked Add or
 * Update, and the list is stored as the context's AfterDataObject.
 */
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.Resource;
using Data.Wrapper.TeamChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class SCChatMemberPlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            #region Basic Validation
            if (!(pluginContext is TCPluginContext) || pluginContext.IsTerminate)
            {
                return;
            }

            if (TCService.TopLevelFailed)
            {
                return;
            }

            var context = pluginContext as TCPluginContext;
            if ((context is null) || (context.TCDataType != TCDataType.SCChatMemberAll))
            {
                return;
            }
            #endregion

            var newContext = pluginContext.ParseObject<TCPluginContext>();
            var members = newContext.OriginalDataObject.ParseObject<IEnumerable<DataItem>>().ToList();
            var tcService = newContext.TCService;
            var destMembers = new List<TCMember>();

            foreach (var item in members)
            {
                var member = item.ParseObject<SCMember>();
                // A member whose parent chat has no destination mapping terminates the plugin
                // context, but the loop carries on, so later members are still processed and
                // AfterDataObject is still assigned.
                if (!TCMappingCache.Instance.DstChatMapping.TryGetValue(member.ParentUniqueId, out TCChat destChat))
                {
                    logger.Error($"user's {member} parent chat is failed to be migrated, Terminate current plugin.");
                    pluginContext.IsTerminate = true;
                    continue;
                }

                var srcChat = member.Parent;

                // The chat user is never deferred; any other member waits until its chat's
                // ExtendProperty reads Complete or HaveInvalidPost.
                if (!member.IsChatUser && 
                    (srcChat.ExtendProperty != MessagesCompleteType.Complete.ToString() &&
                    srcChat.ExtendProperty != MessagesCompleteType.HaveInvalidPost.ToString()))
                {
                    logger.Debug($"Current chat member's chat is still posting messages, user: {member} wait for it to complete messages");
                    // The list is created on the first deferral for a parent chat id, so several
                    // members of the same chat collect in one list.
                    if (!tcService.ChatMembersCache.ContainsKey(member.ParentUniqueId))
                    {
                        tcService.ChatMembersCache[member.ParentUniqueId] = new List<DataItem>();
                    }
                    tcService.ChatMembersCache[member.ParentUniqueId].Add(member);
                    continue;
                }

                try
                {
                    logger.Info($"Start to find the mapped user for user:{member}.");
                    OperationResponse<Util.Graph.User> destUser = null;
                    // The lookup uses the member's Slack service, id and profile email; the email
                    // is null when the chat user has no Profile.
                    destUser = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(member.SCService.SlackChatService,
                                                                                    member.Id, member.CurrentChatUser.Profile?.Email);

                    if (destUser.Result == OperationResult.Failed)
                    {
                        var destMember = new TCMember(new TeamUser(), tcService, destChat);
                        destMember.OriginalObject = member;

                        // A failure whose MessageKey names TC_SourceMemberNotFound is reported as
                        // a skip; any other failure goes in as a failed report carrying the lookup
                        // error.
                        if (destUser.MessageKey.Contains("TC_SourceMemberNotFound"))
                        {
                            ReportCenter.Instance.RecordSkipReport(member, destMember, Resources.TC_SourceMemberNotFound,
                                                                            "TC_SourceMemberNotFound");
                        }
                        else
                        {
                            logger.Error($"Failed to find the mapped user for user:{member}");
                            var errorMember = new OperationResponse<TCMember>(destMember, destUser.Error);
                            ReportCenter.Instance.RecordFailedReport(errorMember);
                        }

                        continue;
                    }

                    // This blocks on the async cache call. A non-empty profile email from the full
                    // user record replaces UserPrincipalName; otherwise the existing value stays.
                    var currentUser = member.SCService.Cache.GetSingleUserAsync(member.Id, UserProperty.Full).GetAwaiter()
                                            .GetResult().ParseObject<Util.SlackOfflineAPI.Objects.User>();

                    if (currentUser != null)
                    {
                        member.UserPrincipalName = string.IsNullOrEmpty(currentUser.Profile?.Email) 
                                                    ? member.UserPrincipalName : currentUser.Profile?.Email;
                    }

                    //When the mapped destination user is the admin, but the source user is not the source admin
                    if (tcService.Cache.ChatUser.Id.EqualsIgnoreCase(destUser.DataObject.Id)
                        && member.SCService.Cache.ChatUser.Id.EqualsIgnoreCase(member.Id) == false)
                    {
                        // Neither branch adds the member. If member.Id is in the user mapping, the
                        // admin collision is reported as UserOrGroupNotFound; otherwise the member
                        // is skipped as filtered out.
                        if (TCUserMappingHandler.Instance.IsInUsermapping(member.Id))
                        {
                            logger.Error($"Failed to find the mapped user for user:{member}, {destUser} is destination user.");
                            var errDestMember = new TCMember(new TeamUser(), tcService, destChat);
                            errDestMember.OriginalObject = member;
                            ReportCenter.Instance.RecordFailedReport(
                                new OperationResponse<TCMember>(errDestMember, ErrorCodeCenter.UserOrGroupNotFound));
                        }
                        else
                        {
                            logger.Info($"Find the mapped user for user:{member}, {destUser} is destination user, will filter out.");
                            var errDestMember = new TCMember(new TeamUser(), tcService, destChat);
                            errDestMember.OriginalObject = member;
                            ReportCenter.Instance.RecordSkipReport(member, errDestMember,
                                                                   Resources.TC_ChatMemberFilteredOut,
                                                                   "TC_ChatMemberFilteredOut");
                        }

                        continue;
                    }

                    logger.Info($"Find the mapped user:{destUser.DataObject.DisplayName}.");
                    // The destination member takes its id, name, mail and UPN from the mapped
                    // user, the tenant from the destination cache, and the fixed minimum
                    // visible-history time.
                    var destChatMember = new TCMember(new TeamUser
                                                {
                                                    UserId = destUser.DataObject.Id,
                                                    DisplayName = destUser.DataObject.DisplayName,
                                                    Email = destUser.DataObject.Mail,
                                                    TenantId = tcService.Cache.TenantId,
                                                    VisibleHistoryStartDateTime = TCConstant.VisibleHistoryStartDateTimeMinTime
                                                }, tcService, destChat, destUser.DataObject.UserPrincipalName);
 
                    destChatMember.OriginalObject = member;
                    // An exact, case-sensitive UserId match against the destination chat's
                    // existing members picks Update; no match picks Add.
                    var destChatUser = destChat.Members.FirstOrDefault(sub => sub.UserId == destUser.DataObject.Id);

                    if (destChatUser != null)
                    {
                        destChatMember.ActionType = ActionType.Update;
                    }
                    else
                    {
                        logger.Info($"{destChatMember}, action:[Add].");
                        destChatMember.ActionType = ActionType.Add;
                    }

                    destMembers.Add(destChatMember);
                }
                catch (Exception e)
                {
                    // An exception is recorded as a failure for this member only, and the loop
                    // moves on to the next one.
                    logger.Error($"An error occurred while migrating chatUser:{member}, Detail:{e}");
                    var errorResult = e.GetOperationResponse<DataItem, TCErrorCode>(member);
                    ReportCenter.Instance.RecordFailedReport(errorResult);
                }
            }

            // Deferred, skipped and failed members are absent from this list, and it is assigned
            // even after termination.
            newContext.AfterDataObject = destMembers;
        }
    }
}
