/*
 * Turns Google Chat source members into destination chat members before they are written. Each
 * GCMember is matched to its destination chat through the shared TCMappingCache. Group members are
 * skipped. A member whose space has not yet reached Success or PartialSuccess is held in
 * tcService.ChatMembersCache under its parent's unique id instead of being mapped.
 * GCMessagePlugin.AfterWrite sets that state. The remaining members are resolved through the user
 * mapping, failures and skips are reported, and the resolved members replace AfterDataObject as
 * Add or Update actions.
 */
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Resource;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GCChatMemberPlugin : DataPlugin
    {
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (!(pluginContext is TCPluginContext)) return;
            if (pluginContext.IsTerminate) return;

            // TopLevelFailed is read from TCService itself, not from this context's service, so
            // one top-level failure stops every batch.
            if (TCService.TopLevelFailed) return; // if toplevel failed, we will skip all data objects

            var context = pluginContext.ParseObject<TCPluginContext>();
            var migratedMembers = new List<TCMember>();
            if (context.OriginalDataObject is IEnumerable<DataItem> originalDataObject)
            {
                // Only GCMember items are handled. If the batch has none, AfterDataObject is left
                // as it was.
                var continueSrcMembers = originalDataObject.OfType<GCMember>().ToList();
                if (continueSrcMembers.Any())
                {
                    var tcService = context.TCService;

                    foreach (GCMember srcMember in continueSrcMembers)
                    {

                        var srcGcChat = srcMember.Parent;
                        // get dst chat
                        if (!TMSingleBase<TCMappingCache>.Instance.DstChatMapping.TryGetValue(srcMember.ParentUniqueId, out TCChat dstTCChat))
                        {
                            // IsTerminate is set, but the loop still goes on with the remaining
                            // members. The flag only stops later calls that check it on entry.
                            logger.Error(
                                $"user's {srcMember} parent chat is failed to be migrated, Terminate current plugin.");
                            pluginContext.IsTerminate = true;
                            continue;
                        }
                        // Group members are reported as skipped before any user mapping is tried.
                        if (srcMember.IsGroupMember)
                        {
                            ReportCenter.Instance.RecordSkipReport(srcMember, null,Resources.GC_CannotMigrateSourceGroupMember, "GC_CannotMigrateSourceGroupMember");
                            continue;
                        }
                        // Google chat plus member string are different with teams,we need to check whether the messages are migrated, 
                        // if not we need to buffer current chat members and migrate it in the finish process step
                        if (srcGcChat.ExtendProperty != MessagesCompleteType.Success.ToString() && srcGcChat.ExtendProperty != MessagesCompleteType.PartialSuccess.ToString()) 
                        {
                            // current chat is still posting messages, wait for it to complete messages
                            logger.Debug(
                                $"Current chat member's chat is still posting messages, user: {srcMember} wait for it to complete messages");
                            // The first held member of a chat creates the list, and later members
                            // of the same chat are appended to it.
                            if (!tcService.ChatMembersCache.ContainsKey(srcMember.ParentUniqueId))
                            {
                                tcService.ChatMembersCache[srcMember.ParentUniqueId] = new List<DataItem>();
                            }
                            tcService.ChatMembersCache[srcMember.ParentUniqueId].Add(srcMember);
                            continue;
                        }

                        try
                        {
                            // [Source User -> Mapping Sheet -> Destination User] -> [Destination Chat] -> [Destination Chat.Member]
                            logger.Info($"Start to find the mapped user for user:{srcMember}.");
                            // The mapping is looked up by the source member's Id.
                            var destUser = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(srcMember.Id);

                            // Even on failure, a TCMember with an empty TeamUser is built against
                            // the destination chat, so the report has a destination-side object.
                            if (destUser.Result == OperationResult.Failed)
                            {
                                var teamUser = new TeamUser();
                                var transNotFound = new TCMember(teamUser, tcService, dstTCChat);
                                transNotFound.OriginalObject = srcMember;

                                // The TC_SourceMemberNotFound key marks a member that is reported
                                // as skipped rather than failed.
                                if (destUser.MessageKey.Contains("TC_SourceMemberNotFound"))
                                {
                                    ReportCenter.Instance.RecordSkipReport(srcMember, transNotFound, Resources.TC_SourceMemberNotFound, "TC_SourceMemberNotFound");
                                }
                                else
                                {
                                    logger.Error($"Failed to find the mapped user for user:{srcMember}");
                                    var notFound = new OperationResponse<TCMember>(transNotFound, destUser.Error);
                                    ReportCenter.Instance.RecordFailedReport(notFound);
                                }
                                continue;
                            }

                            // This matches a source member, other than the source service's own
                            // SourceUser, that maps onto the destination service's chat user. It
                            // is a failure when the member is explicitly in the user mapping and a
                            // filtered-out skip otherwise.
                            if (tcService.Cache.ChatUser.Id.EqualsIgnoreCase(destUser.DataObject.Id) && !((GCChatService)srcMember.GCService).SourceUser.Id.EqualsIgnoreCase(srcMember.Id))
                            {
                                if (TCUserMappingHandler.Instance.IsInUsermapping(srcMember.Id))
                                {
                                    logger.Error($"Failed to find the mapped user for user:{srcMember}, {destUser} is destination user.");
                                    var member = new TCMember(new TeamUser(), tcService, dstTCChat);
                                    member.OriginalObject = srcMember;
                                    ReportCenter.Instance.RecordFailedReport(new OperationResponse<TCMember>(member, ErrorCodeCenter.UserOrGroupNotFound));
                                }
                                else
                                {
                                    logger.Info($"Find the mapped user for user:{srcMember}, {destUser} is destination user, will filter out.");
                                    var member = new TCMember(new TeamUser(), tcService, dstTCChat);
                                    member.OriginalObject = srcMember;
                                    ReportCenter.Instance.RecordSkipReport(srcMember, member, Resources.TC_ChatMemberFilteredOut, "TC_ChatMemberFilteredOut");
                                }
                                continue;
                            }

                            logger.Info($"Find the mapped user:{destUser.DataObject.DisplayName}.");
                            // The destination user's id, name, mail and UPN and the destination
                            // tenant are copied onto the new member. Its visible history start is
                            // set to TCConstant.VisibleHistoryStartDateTimeMinTime.
                            var result = new TCMember(new TeamUser()
                            {
                                UserId = destUser.DataObject.Id,
                                DisplayName = destUser.DataObject.DisplayName,
                                Email = destUser.DataObject.Mail,
                                TenantId = tcService.Cache.TenantId,
                                VisibleHistoryStartDateTime = TCConstant.VisibleHistoryStartDateTimeMinTime
                            }, tcService, dstTCChat, destUser.DataObject.UserPrincipalName);

                            result.OriginalObject = srcMember;


                            // Members are matched by UserId. For example, if the destination chat
                            // already lists the mapped user's Id, the action is Update; otherwise
                            // it is Add.
                            if (dstTCChat.Members.FirstOrDefault(sub => sub.UserId == destUser.DataObject.Id) != null)
                            {
                                result.ActionType = ActionType.Update;
                            }
                            else
                            {
                                logger.Info($"{result}, action:[Add].");
                                result.ActionType = ActionType.Add;
                            }
                            migratedMembers.Add(result);
                        }
                        catch (Exception e)
                        {
                            // An exception affects only this member: it is reported as a failure
                            // and the loop moves on.
                            logger.Error($"An error occurred while migrating chatUser:{srcMember}, Detail:{e}");

                            var error = e.GetOperationResponse<DataItem, TCErrorCode>(srcMember);

                            ReportCenter.Instance.RecordFailedReport(error);
                        }
                    }

                    // Only resolved members go on to be written. Members that were held, skipped
                    // or failed are left out.
                    context.AfterDataObject = migratedMembers;
                }
            }
        }
    }
}
