/*
 * Turns Slack chat-file items into TCChatFile objects for the chat user's drive during the
 * BeforeWrite stage of a data plugin pipeline. Convert loads existing file mappings from the
 * report database and runs HandleFiles over the items in parallel. For each file, HandleFiles asks
 * IsNeedMigrate whether the file must be moved. If so, it downloads the file to a temp path
 * through DownloadFiles under a timeout, then fills creator, modifier and permissions through
 * GetMetadata and GetSecurityInfo. Initialize must run first, because it sets the service and
 * descriptor fields that every later step reads. Files that fail are recorded in the report center
 * and left out of the returned list.
 */
using RalmeNo.GCommon.Contract.ErrorCode;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.Cryptography.Encryption;
using RalmeNo.Migration.Common;
using RalmeNo.Migration.Common.Resources;
using RalmeNo.Wrapper.Common;
using Amib.Threading;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Data.Wrapper.TeamChat.SPMT;
using HtmlAgilityPack;
using Util;
using Util.Graph;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using RalmeNo.Common.O365APIWrapper.Group;
using Data.Wrapper.Resource;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// The fields below are shared by all the HandleFiles calls that Convert runs in parallel.
    /// </summary>
    public class SCChatFilesPlugin : DataPlugin
    {
        /// <summary>
        /// Destination-side service, taken from the plugin context in Initialize. Its Cache
        /// supplies the user drive, the user site and the item collections used for the conflict
        /// checks.
        /// </summary>
        private TCService service;
        /// <summary>
        /// Source Slack service. Convert sets it lazily from the first item of a batch and reuses
        /// it afterwards. HandleFiles reads its download timeout.
        /// </summary>
        private SCService scService;
        /// <summary>
        /// Descriptor parsed in Initialize. Convert reads FileParallelCount from it.
        /// </summary>
        private TCServiceDescriptor tcServiceDescriptor;
        /// <summary>
        /// Lock object guarding the shared result list that parallel HandleFiles calls append to.
        /// </summary>
        private readonly object obj = new object();

        /// <summary>
        /// Appended to the login of a placeholder modifier created in GetMetadata, so a login such
        /// as U7 becomes U7_Placeholder.
        /// </summary>
        private const string placeholderSuffix = "_Placeholder";

        public SCChatFilesPlugin()
            : base()
        {
        }

        /// <summary>
        /// Must run before BeforeWrite. It resolves the TCService and its descriptor from the
        /// context, and the later steps read both directly.
        /// </summary>
        public override void Initialize(DataPluginContext pluginContext)
        {
            base.Initialize(pluginContext);
            TCPluginContext tcPluginContext = pluginContext.ParseObject<TCPluginContext>();
            service = tcPluginContext.DataService.ParseObject<TCService>();
            tcServiceDescriptor = service.ServiceDescriptor.ParseObject<TCServiceDescriptor>();
        }

        public override void Completed(DataPluginContext pluginContext)
        {
            base.Completed(pluginContext);
        }

        /// <summary>
        /// Acts only on a live TCPluginContext whose data type is ChatFile and whose original data
        /// is a DataItem sequence. Any other context returns without touching AfterDataObject.
        /// </summary>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
                return;
            if (!(pluginContext is TCPluginContext))
                return;
            TCPluginContext tcPluginContext = pluginContext.ParseObject<TCPluginContext>();
            if (tcPluginContext.TCDataType != TCDataType.ChatFile)
            {
                return;
            }

            if (!(tcPluginContext.OriginalDataObject is IEnumerable<DataItem>))
            {
                return;
            }

            logger.Debug("Start to process plugin for user files, user name:" + tcPluginContext.Parent?.Name);

            // AfterDataObject receives only the files that passed IsNeedMigrate and downloaded
            // successfully. The rest have already been reported by HandleFiles or IsNeedMigrate.
            tcPluginContext.AfterDataObject = Convert(tcPluginContext);

            logger.Debug("End to process plugin for user files, user name:" + tcPluginContext.Parent?.Name + ".");
        }

        /// <summary>
        /// Builds the output list by running HandleFiles over every item with a shared mapping
        /// dictionary. It blocks until all calls finish, then adds the number of kept files to the
        /// progress count.
        /// </summary>
        private List<TCChatFile> Convert(TCPluginContext context)
        {
            List<TCChatFile> tCChatFiles = new List<TCChatFile>();
            // Every file of a batch goes to the same drive, the chat user's. Its web URL prefixes
            // each file's FullPath.
            Drive destDrive = service.Cache.ChatUser.UserDrive;
            var chatFilesFinished = context.OriginalDataObject.ParseObject<IEnumerable<DataItem>>();
            logger.Debug($"All files count is {chatFilesFinished.Count()}");
            // One bulk query by SrcId replaces a per-file lookup. The result is copied into a
            // concurrent dictionary keyed by source id, which parallel IsNeedMigrate calls read.
            // If two mappings share a SrcId, the later one wins.
            var chatFileMappings =
                Data.Processor.Plugin.ReportCenter.Instance.Database.LoadByIds<ChatFileMappingEntity>("SrcId",
                    chatFilesFinished.Select(c => c.Id));
            ConcurrentDictionary<string, ChatFileMappingEntity> chatFileMappingDictionary =
                new ConcurrentDictionary<string, ChatFileMappingEntity>();
            foreach (var map in chatFileMappings)
            {
                chatFileMappingDictionary[map.SrcId] = map;
            }

            // The Slack service is taken from the first item only once, and later batches reuse
            // it. An empty batch leaves it unset.
            if (scService == null)
            {
                scService = chatFilesFinished.FirstOrDefault()?.DataService as SCService;
            }

            // FileParallelCount is passed as the parallelism setting. GetAwaiter().GetResult()
            // blocks the plugin thread until the returned task completes, so the list and count
            // used below are final.
            chatFilesFinished.ParallelExecute(async chatFile =>
            {
                logger.Info("Parallel execute for file " + chatFile.UniqueId + ".");

                await HandleFiles(chatFile, tCChatFiles, destDrive, chatFileMappingDictionary);
            }, tcServiceDescriptor.FileParallelCount).GetAwaiter().GetResult();

            // Only files added to the list count toward progress; skipped and failed files are not
            // in it.
            ReportCenter.Instance.AddFilesCountForProgress(tCChatFiles.Count);
            return tCChatFiles;
        }

        /// <summary>
        /// Processes one item. Items that are not Slack chat files are ignored, and files that
        /// IsNeedMigrate rejects are dropped. Every other file is downloaded and, on success,
        /// enriched and appended to the shared list under the lock. All the work runs synchronously
        /// and the method returns a completed task.
        /// </summary>
        private async Task HandleFiles(DataItem chatF, List<TCChatFile> tCChatFiles,Drive destDrive,ConcurrentDictionary<string,ChatFileMappingEntity> chatFileMappings)
        {
            // TryParseObject leaves chatFile null for items of another type, and those return
            // without any report.
            chatF.TryParseObject<SCChatFile>(out SCChatFile chatFile);
            if (chatFile == null)
            {
                return;
            }

            // The TCChatFile copies the source name, security hash, rename flag and change flags.
            // IsNeedMigrate may later change Name, HasRenamed and ChangedEx.
            TCChatFile tcFile = new TCChatFile(service, chatFile.SlackFile, chatFile.Name_Mig);

            tcFile.OriginalObject = chatFile;
            tcFile.SecurityHashString = chatFile.SecurityHashString;
            tcFile.HasRenamed = chatFile.NeedRename;
            tcFile.ChangedEx = chatFile.ChangedEx;
            // FullPath is built from the drive's web URL, the archived chat-file folder and the
            // current name.
            tcFile.FullPath = destDrive.WebUrl+ "/" + TCConstant.ArchivedChatFileFolder + "/" + tcFile.Name;
            // IsNeedMigrate writes skip and failure reports, sets ActionType and may copy
            // destination permissions onto tcFile. It therefore has to run before GetSecurityInfo
            // reads those permissions.
            if (IsNeedMigrate(service, tcFile, service.Cache.PackageData.ReturnRelativeUrl(), chatFileMappings)) 
            {
                //Download file
                string filePath = Path.Combine(TCGlobalCache.JobFolder, "JobTempDataDir", Guid.NewGuid().ToString());
                // A one-thread pool runs the download so that GetResult can stop waiting after the
                // configured timeout. Each file gets its own pool, named from a hash of the
                // current tick count, and the pool is disposed in finally on every path.
                SmartThreadPool smartThreadPool = new SmartThreadPool()
                {
                    Name = "Source Downloader" + System.DateTime.UtcNow.Ticks.ToString().ToMD5HashCode(),
                    MaxThreads = 1,
                    MinThreads = 0
                };
                // The temp path is a fresh GUID under the job folder's JobTempDataDir, so parallel
                // downloads never share a file.
                var result = smartThreadPool.QueueWorkItem(DownloadFiles, tcFile, filePath, WorkItemPriority.Normal);
                OperationResponse response = null;
                try
                {
                    // Waits at most DownloadTimeOutMinutes. A value of 30, for example, builds a
                    // TimeSpan of 0 hours, 30 minutes and 0 seconds.
                    response = result.GetResult(new TimeSpan(0, 0, scService.CurrentService.DownloadTimeOutMinutes, 0), true);
                }
                catch (WorkItemTimeoutException ex)
                {
                    // while timeout occurred
                    logger.Error($"Can not download the slack file:{chatFile.SlackFile.Id}.Time out Reason:{ex}.");
                    // A timeout is reported with the download-timeout error code, and the work
                    // item is cancelled.
                    response = new OperationResponse<DataItem>(tcFile,new ErrorCodeCenter(ErrorCodes.CO_FileDownloadTimeout,Resources.GC_FileDownloadTimeout,nameof(Resources.GC_FileDownloadTimeout)));
                    result.Cancel();
                }
                catch (Exception e)
                {
                    logger.Error($"Can not download the slack file:{chatFile.SlackFile.Id}.Reason:{e}.");
                    // Errors thrown inside the work item can arrive wrapped in
                    // WorkItemResultException. An inner timeout maps to the download-timeout code.
                    // Any other inner error, like any other exception type, becomes a generic
                    // failed response built from the exception message.
                    if (e is WorkItemResultException workItemResultException)
                    {
                        if (workItemResultException.InnerException != null)
                        {
                            if (workItemResultException.InnerException is WorkItemTimeoutException)
                            {
                                response = new OperationResponse<DataItem>(tcFile,
                                    new ErrorCodeCenter(ErrorCodes.CO_FileDownloadTimeout,
                                        Resources.GC_FileDownloadTimeout, nameof(Resources.GC_FileDownloadTimeout)));
                            }
                            else
                            {
                                response = new Exception(e.Message).GetOperationResponse<DataItem, TCErrorCode>(tcFile);
                            }
                        }
                    }
                    else
                    {
                        response = new Exception(e.Message).GetOperationResponse<DataItem, TCErrorCode>(tcFile);
                    }
             
                    result.Cancel();
                }
                finally
                {
                    smartThreadPool.Dispose();
                }

                // On success DownloadURL holds the local temp path written by DownloadFiles, not a
                // web address.
                if (response.Result == OperationResult.Success)
                {
                    tcFile.DownloadURL = filePath;
                    tcFile.Size = chatFile.SlackFile.Size;
                    // Metadata is filled before security info. Both resolve Slack users to
                    // destination users through TCUserMappingHandler.
                    GetMetadata(chatFile, tcFile);
                    GetSecurityInfo(chatFile, tcFile);
                    // List<T> is not thread-safe, so appends from parallel HandleFiles calls are
                    // serialized on obj.
                    lock (obj)
                    {
                        tCChatFiles.Add(tcFile);
                    }
                }
                else
                {
                    // skip this file, and add file to report center
                    ReportCenter.Instance.RecordFailedReport(response);
                }
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Sets Creator from the file owner and Modifier from the last editor, each mapped to a
        /// destination user. If the owner cannot be mapped, Creator keeps its earlier value.
        /// Modifier falls back to Creator when there is no last editor or the mapped editor has no
        /// login name. When mapping fails and placeholders are enabled, Modifier becomes a
        /// placeholder user.
        /// </summary>
        private void GetMetadata(SCChatFile chatFile, TCChatFile tcFile)
        {
            SlackChatService service = chatFile.SCService.SlackChatService;
            var syncUserUlitity = new SlackUserUtility(chatFile.SCService);
            var user = syncUserUlitity.GetUser(chatFile.Owner, null);
            var response = TCUserMappingHandler.Instance.GetSecurityUser<TCErrorCode>(service,user.UserId, user.Email, true);

            // Any result other than Failed is accepted. SystemId stays empty for real users and is
            // filled only for placeholders.
            if (response.Result != OperationResult.Failed)
            {
                tcFile.Creator = new AzureUserInfo
                {
                    Id = response.DataObject.SID,
                    Name = response.DataObject.DisplayName,
                    IsDomainGroup = response.DataObject.IsDomainGroup,
                    Login = response.DataObject.LoginName,
                    SystemId = string.Empty
                };
            }

            // With no last editor recorded, the creator is treated as the modifier.
            if (string.IsNullOrEmpty(chatFile.SlackFile.LastEditor))
            {
                tcFile.Modifier = tcFile.Creator;
                return;
            }
            var modifierSlackUserInfo = syncUserUlitity.GetUser(chatFile.SlackFile.LastEditor, null);
            response = TCUserMappingHandler.Instance.GetSecurityUser<TCErrorCode>(service,
                modifierSlackUserInfo.UserId, modifierSlackUserInfo.Email, true);

            if (response.Result != OperationResult.Failed)
            {
                // A mapped user without a login name is not used as modifier; the creator stands
                // in and a warning is logged.
                if (string.IsNullOrEmpty(response.DataObject.LoginName))
                {
                    tcFile.Modifier = tcFile.Creator;
                    logger.Warn($"The destination user doesn't have loginame.{response.DataObject.DisplayName}.");
                    return;
                }
                tcFile.Modifier = new AzureUserInfo
                {
                    Id = response.DataObject.SID,
                    Name = response.DataObject.DisplayName,
                    IsDomainGroup = response.DataObject.IsDomainGroup,
                    Login = response.DataObject.LoginName,
                    SystemId = string.Empty
                };
            }
            else
            {
                // When mapping fails and placeholders are off, Modifier keeps whatever value it
                // already had.
                if (this.service.TCServiceDescriptor.UsePlaceHolder)
                {
                    // SystemId is the Base64 text of a new GUID's string form, so each placeholder
                    // gets a distinct value.
                    byte[] systemId = Encoding.Default.GetBytes(Guid.NewGuid().ToString());
                    
                    // The placeholder login is the editor's email, or the user id when the email
                    // is null, plus the suffix. For user id U7 with no email it becomes
                    // U7_Placeholder.
                    tcFile.Modifier = new AzureUserInfo
                    {
                        Id = TCGlobalCache.UserGroupIndexId,
                        Name = modifierSlackUserInfo.DisplayName,
                        IsDomainGroup = false,
                        Login = (modifierSlackUserInfo?.Email ?? modifierSlackUserInfo.UserId) + placeholderSuffix,
                        SystemId = System.Convert.ToBase64String(systemId),
                        IsPlaceHolder = true
                    };
                    // The shared UserGroupIndexId counter is decremented after use, so
                    // placeholders get descending ids. If the counter is 10, this modifier takes
                    // 10 and the next placeholder takes 9.
                    TCGlobalCache.UserGroupIndexId -= 1;
                }
            }
        }

        /// <summary>
        /// Rebuilds the file's permissions from the Slack role assignments. Each member that maps
        /// to a destination user is added to MembersInfor and given a role assignment with the same
        /// role name. Members that cannot be mapped are collected into FailedUserComment.
        /// Assignments already on tcFile, such as those IsNeedMigrate copied from a destination
        /// file, are kept aside first and passed back in at the end.
        /// </summary>
        private void GetSecurityInfo(SCChatFile chatFile, TCChatFile tcFile)
        {
            var originalRoleAssignments = tcFile.RoleAssignments;

            SlackChatService service = chatFile.SCService.SlackChatService;
            var slackRoleAssignments = chatFile.RoleAssigns;
            var syncUserUlitity = new SlackUserUtility(chatFile.SCService);
            List<RalmeNo.Wrapper.Common.AveRoleAssignmentInfo> roleAssignments = new List<RalmeNo.Wrapper.Common.AveRoleAssignmentInfo>();
            // Keyed by the Slack member login name, compared case-insensitively, so a member
            // listed twice appears only once in the comment.
            Dictionary<string, string> failedUserCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (AveRoleAssignmentInfo member in slackRoleAssignments)
            {
                var user = syncUserUlitity.GetUser(member.MemberLoginName, null); ;
                var response = TCUserMappingHandler.Instance.GetSecurityUser<TCErrorCode>(service,user.UserId, user.Email); ;
                if (response.Result != OperationResult.Failed)
                {
                    // The chat user is left out of members and role assignments, as is any mapped
                    // user without a login name.
                    if (!response.DataObject.Id.Equals(this.service.Cache.ChatUser.Id)
                        && !string.IsNullOrEmpty(response.DataObject.LoginName))
                    {
                        tcFile.MembersInfor.Add(
                            new AzureUserInfo
                            {
                                Id = response.DataObject.SID,
                                Name = response.DataObject.DisplayName,
                                IsDomainGroup = response.DataObject.IsDomainGroup,
                                Login = response.DataObject.LoginName,
                                SystemId = string.Empty
                            });

                        roleAssignments.Add(new AveRoleAssignmentInfo() { PrincipalId = response.DataObject.SID, RoleName = member.RoleName });
                    }
                    else
                    {
                        // Such entries count as failures only when the Slack user id differs from
                        // the chat user's id, compared case-insensitively.
                        if (!chatFile.SCService.Cache.ChatUser.Id.EqualsIgnoreCase(user.UserId))
                        {
                            logger.Warn("Can not get the destination user's login name.");
                            failedUserCache[member.MemberLoginName] = $"{user.Email}({user.UserId})";
                        }
                    }
                }
                else
                {
                    // Mapping failed outright. The same chat-user exclusion applies before the
                    // member is recorded as failed.
                    if (!chatFile.SCService.Cache.ChatUser.Id.EqualsIgnoreCase(user.UserId))
                    {
                        failedUserCache[member.MemberLoginName] = $"{user.Email}({user.UserId})";
                    }
                }
            }

            // The comment lists each failed member once, in the form email(userId).
            tcFile.FailedUserComment = this.GenerateComment(failedUserCache);
            tcFile.RoleAssignments = roleAssignments;
            tcFile.RoleInfos = chatFile.RoleInfos;
            // The assignments captured at the start are handed to MergePermissionsFromExistedFile
            // only after the new list has been set.
            tcFile.MergePermissionsFromExistedFile(originalRoleAssignments);
        }

        /// <summary>
        /// Joins the failed-user texts with commas and no spaces, in the dictionary's enumeration
        /// order. An empty dictionary yields an empty string. For entries E1(U1) and E2(U2), the
        /// result is E1(U1),E2(U2).
        /// </summary>
        private string GenerateComment(Dictionary<string, string> failedUserCache)
        {
            string comment = string.Empty;
            if (failedUserCache.Count > 0)
            {
                comment = string.Join(",", failedUserCache.Values.ToArray());
            }

            return comment;
        }

        /// <summary>
        /// Decides whether a file goes to the destination, and with which ActionType, in stages.
        /// First, the download URL must carry the expected marker. Then a database mapping with the
        /// same security hash can mark the file as unchanged, and an existing destination file is
        /// handled by the configured conflict resolution. A clash with a different item forces a
        /// rename, and an over-long URL is truncated or rejected. A false result means skip; skips
        /// without a database record are stored as Skip mappings.
        /// </summary>
        private bool IsNeedMigrate(TCService service, TCChatFile tcFile, string parentRelativeFolderUrl,
            ConcurrentDictionary<string, ChatFileMappingEntity> chatFileMappings)
        {
            // needMigrate starts true, so a file with no mapping, or with a mapping whose hash
            // differs, goes on to the destination check. defConflict marks a retry after an
            // earlier security exception; isMigrated marks a file already in the database.
            bool needMigrate = true;
            bool defConflict = false;
            bool isMigrated = false;
            // Relative target URL under the package folder, used for the cache lookups. The
            // long-path check rebuilds its own URL from the name after any rename.
            var fileRelateUrl = $"{parentRelativeFolderUrl}/{tcFile.Name}";

            // A null download URL, or one lacking the ?t=xoxe- marker after lower-casing, makes
            // the file undownloadable. It is reported as failed and skipped before any other
            // check.
            if (tcFile.SlackFile.UrlPrivateDownload?.ToLower().Contains("?t=xoxe-") != true)
            {
                logger.Warn("Can not download the file," + tcFile.SlackFile.UrlPrivate + ",and will skip it.");
                ReportCenter.Instance.RecordFailedReport(new OperationResponse<DataItem>(tcFile.OriginalObject as SCChatFile,TCErrorCode.FileCannotDownload));
                return false;
            }

            // check with DB.
            if (chatFileMappings.ContainsKey(tcFile.OriginalObject.Id))
            {
                isMigrated = true;
                var chatFile = chatFileMappings[tcFile.OriginalObject.Id];
                // Only a matching security hash lets the database record stop migration. A changed
                // hash leaves needMigrate true, so the file and its permissions are sent again.
                if (string.Equals(chatFile.SrcSecurityHash, tcFile.SecurityHashString, StringComparison.OrdinalIgnoreCase))
                {
                    if (tcFile.OriginalObject.TryParseObject<SCChatFile>(out SCChatFile sourceFile))
                    {
                        // The source modification time is the Updated value when present,
                        // otherwise the creation time. An Updated value that Utils.ToDateTime
                        // cannot convert gives DateTime's default.
                        DateTime sourceFileModifyTime = String.IsNullOrEmpty(tcFile.SlackFile.Updated)
                            ? tcFile.SlackFile.CreatedTime
                            : Utils.ToDateTime(tcFile.SlackFile.Updated).GetValueOrDefault();
                       
                        // When security exceptions are ignored, the earlier status does not matter
                        // and only the timestamps decide.
                        if (sourceFile.SCService.CurrentService.IgnoreSecurityException)
                        {
                            // The stored time is parsed and converted to UTC before comparing. A
                            // record at 10:05 against a source change at 10:00 means nothing
                            // changed since the last run, so migration stops.
                            if (DateTime.Parse(chatFile.SrcUpdateTime).ToUniversalTime() >= sourceFileModifyTime)
                            {
                                logger.Info(
                                    $"No need to migrate,db update time:{chatFile.SrcUpdateTime},current time:{sourceFileModifyTime}.Path:{sourceFile.FullPathForReport}.");
                                needMigrate = false;
                            }
                        }
                        else
                        {
                            // A TryAgain status forces a retry regardless of timestamps. Later,
                            // defConflict lets an unchanged destination file be updated and
                            // suppresses duplicate skip reports.
                            if (chatFile.Status == (int)MigrationStatus.TryAgain)
                            {
                                // need migrate it again.
                                logger.Info("Need migrate due to security exception last job.Path:{0}.",
                                    sourceFile.FullPathForReport);
                                defConflict = true;
                            }
                            else
                            {
                                if (DateTime.Parse(chatFile.SrcUpdateTime).ToUniversalTime() >= sourceFileModifyTime)
                                {
                                    logger.Info(
                                        $"No need to migrate,db update time:{chatFile.SrcUpdateTime},current time:{sourceFileModifyTime}.Path:{sourceFile.FullPathForReport}.");
                                    needMigrate = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        logger.Warn("Can not get the original file :{0}.", tcFile.Name);
                    }
                }
            }

            // Reached by new files, changed files and retries. The destination is checked by
            // unique id in the cache, or by URL.
            if (needMigrate)
            {
                // check with file if destination file does not existed in the record cache.
                SPFileStub file = this.CheckFileExisted(tcFile.UniqueId.ToLower(), fileRelateUrl);
                // A file found at the destination is resolved by the descriptor's
                // FileConflictResolution. A null result, including a lookup that threw, means the
                // file will be created.
                if (file != null)
                {
                    switch (service.TCServiceDescriptor.FileConflictResolution)
                    {
                        // skip it
                        case ConflictResolution.Skip:
                            logger.Info("Current document existed at destination,no need migrate by conflict resolution.Document name:" +
                                        tcFile.Name +
                                        ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                            // Skip leaves the destination file untouched. The skip report is not
                            // written when this is a retry.
                            tcFile.ActionType = ActionType.None;
                            needMigrate = false;
                            if (!defConflict)
                            {
                                ReportCenter.Instance.RecordSkipReport(tcFile.OriginalObject, tcFile,
                                    MigrationReport.Migration_FileSystem_FileSameName,
                                    nameof(MigrationReport.Migration_FileSystem_FileSameName));
                            }
                            break;
                        // override it
                        case ConflictResolution.Override:
                            tcFile.ActionType = ActionType.Update;
                            // A Level of 255 is handled as checked out, as the log text says, and
                            // it blocks the override. The action is reset to its default value and
                            // the file is reported as failed with the checked-out error.
                            if (file.Level == 255)
                            {
                                logger.Info("Current document existed at destination,but was checked out.Document name:" +
                                            tcFile.Name +
                                            ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                                tcFile.ActionType = default(ActionType);
                                needMigrate = false;
                                ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, null,Resources.TC_FileIsCheckedOut,nameof(Resources.TC_FileIsCheckedOut),errorCode:ErrorCodes.TC_FileIsCheckedOut);
                            }
                            break;
                        // Append, and any unlisted value, update only when the source is newer
                        // than the destination. A source change at 10:05 against a destination
                        // modified at 10:00 gives Update. Equal times give Update only on a retry;
                        // otherwise the file is skipped as a newer version existing.
                        case ConflictResolution.Append:

                        default: //Append
                            var sourceFileModifyTime = String.IsNullOrEmpty(tcFile.SlackFile.Updated)
                                ? tcFile.SlackFile.CreatedTime
                                : Utils.ToDateTime(tcFile.SlackFile.Updated).GetValueOrDefault();
                            logger.Info($"SourceFileModifiedTime:{sourceFileModifyTime},DestFileModifiedTime:{file.TimeModified}");
                            if (sourceFileModifyTime > file.TimeModified)
                            {
                                tcFile.ActionType = ActionType.Update;
                                if (file.Level == 255)
                                {
                                    logger.Info("Current document existed at destination,but was checked out.Document name:" +
                                                tcFile.Name +
                                                ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                                    tcFile.ActionType = default(ActionType);
                                    needMigrate = false;
                                    ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, null,Resources.TC_FileIsCheckedOut, nameof(Resources.TC_FileIsCheckedOut), errorCode: ErrorCodes.TC_FileIsCheckedOut);
                                }
                            }
                            else if (defConflict && sourceFileModifyTime == file.TimeModified)
                            {
                                tcFile.ActionType = ActionType.Update;
                                if (file.Level == 255)
                                {
                                    logger.Info("Current document existed at destination,but was checked out.Document name:" +
                                                tcFile.Name +
                                                ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                                    tcFile.ActionType = default(ActionType);
                                    needMigrate = false;
                                    ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, null,
                                        Resources.TC_FileIsCheckedOut, nameof(Resources.TC_FileIsCheckedOut),
                                        errorCode: ErrorCodes.TC_FileIsCheckedOut);
                                }
                            }
                            else
                            {
                                needMigrate = false;
                                tcFile.ActionType = ActionType.None;
                                if (!defConflict)
                                {
                                    ReportCenter.Instance.RecordSkipReport(tcFile.OriginalObject, tcFile,
                                        MigrationReport.Migration_FileSystem_FileNewVersionExists,
                                        nameof(MigrationReport.Migration_FileSystem_FileNewVersionExists));
                                }
                            }
                            break;
                    }

                    // Non-empty permissions read from the destination file replace
                    // tcFile.RoleAssignments. GetSecurityInfo later captures them before building
                    // its own list.
                    if (file.RoleAssignments != null)
                    {
                        if (file.RoleAssignments.Any())
                        {
                            tcFile.RoleAssignments = file.RoleAssignments;
                        }
                    }
                }
                else
                {
                    // No destination file was found, so the file is created.
                    needMigrate = true;
                    tcFile.ActionType = ActionType.Create;
                }

                //Check file with allItemCollection
                if (needMigrate && service.Cache.AvelistItemCollection.ContainsKey(fileRelateUrl))
                {
                    // Another item already holds this URL under a different unique id. Unless the
                    // file was renamed before, the source id is inserted into its name before the
                    // extension and the file is created as a new item.
                    if (!service.Cache.AvelistItemCollection[fileRelateUrl].UniqueId.ToString().ToLower().Equals(tcFile.UniqueId.ToLower()) &&
                    !tcFile.HasRenamed)
                    {
                        tcFile.Name = RenamedChatFileName(tcFile.Name, tcFile.OriginalObject.Id);
                        needMigrate = true;
                        tcFile.ActionType = ActionType.Create;
                        tcFile.HasRenamed = true;
                    }
                }

                if (needMigrate)
                {
                    // The URL is rebuilt with the possibly renamed name and trimmed of slashes
                    // before the length check. A file whose URL stays too long is reported as
                    // failed and skipped.
                    if (!IsMigrateLongPathData(service, tcFile, $"{parentRelativeFolderUrl}/{tcFile.Name}".Trim('/')))
                    {
                        ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, tcFile,Resources.SC_LongPathFileFailed,nameof(Resources.SC_LongPathFileFailed),errorCode:ErrorCodes.LongPathFailed);
                        return false;
                    }
                }
                else
                {
                    //Add skip file to DB
                    if (!isMigrated)
                    {
                        // Only files without a database record get a Skip mapping. Later runs then
                        // find them in the bulk query and compare hashes and times.
                        logger.Debug($"Current file is skipped, add into DB.{tcFile}");
                        TCReportCenter reportCenter = service.ReportCenter.ParseObject<TCReportCenter>();
                        // Times are stored in round-trip "o" format, which the DateTime.Parse
                        // calls above read back. The update time follows the same
                        // Updated-or-created rule as the comparisons.
                        ChatFileMappingEntity map = new ChatFileMappingEntity()
                        {
                            SrcId = tcFile.OriginalObject.Id,
                            SrcName = tcFile.Name,
                            SrcUrl = tcFile.OriginalObject.FullPathForReport,
                            DestUrl = tcFile.FullPathForReport,
                            SrcCreatedTime = tcFile.SlackFile.CreatedTime.ToString("o"),
                            SrcUpdateTime = (String.IsNullOrEmpty(tcFile.SlackFile.Updated)
                                ? tcFile.SlackFile.CreatedTime
                                : Utils.ToDateTime(tcFile.SlackFile.Updated).GetValueOrDefault()).ToString("o") ?? DateTime.UtcNow.ToString("o"),
                            SrcSecurityHash = tcFile.SecurityHashString,
                            Status = (int)MigrationStatus.Skip
                        };
                        reportCenter.AddMapping(map);
                    }
                }
            }

            return needMigrate;
        }

        /// <summary>
        /// Looks the file up in the preloaded item cache by lower-case unique id when that cache
        /// exists; otherwise it asks the user site by relative URL. A found file also gets its list
        /// item's role assignments. Any exception is logged and yields null, which callers treat as
        /// no destination file.
        /// </summary>
        private SPFileStub CheckFileExisted(string uniqueId, string fileRelativeUrl)
        {
            SPFileStub file = null;
            try
            {
                if (service.Cache.AllListItmes != null)
                {
                    // A cache miss leaves file null, and no site request is made in that case.
                    if (service.Cache.AllListItmes.TryGetValue(uniqueId, out file))
                    {
                        logger.Info($"Load file information successfully,file uniqueId:{uniqueId}");
                    }
                }
                else
                {
                    logger.Info($"Start to get this file information by request api,file url:{fileRelativeUrl}");
                    // Without a cache, FileId and ItemId both come from the file's unique id as
                    // lower-case hyphenated GUID text.
                    IAveFile item = service.Cache.UserSite.GetFile(fileRelativeUrl);
                    file = new SPFileStub
                    {
                        FileId = item.UniqueId.ToString("D").ToLower(),
                        ItemId = item.UniqueId.ToString("D").ToLower(),
                        TimeCreated = item.TimeCreated,
                        TimeModified = item.TimeLastModified,
                        Name = item.Name,
                        UniqueName = item.Name,
                        FullUrl = item.Url,
                        Level = item.Level
                    };
                }

                if (file != null)
                {
                    var itemDetail = service.Cache.UserSite.GetListItem(file.FullUrl);
                    if (itemDetail != null)
                    {
                        // Role assignments are read relative to the id of the site that owns the
                        // list item.
                        file.RoleAssignments = itemDetail.RoleAssignments.GetRoleAssignments(itemDetail.ParentList.ParentWeb.Site.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn("An error occured while getting file from listItemCollection,file path:{0},details:{1}", fileRelativeUrl, ex.ToString());
                file = null;
            }
            return file;
        }

        /// <summary>
        /// Returns false only when the URL reaches TCConstant.MaxOneDriveUrlLength and truncation
        /// is disabled. With truncation on, the name becomes FileNameManager's shortened result,
        /// which keeps the parenthesised Slack id suffix of a renamed file. ChangedName is added to
        /// ChangedEx only when the name actually changed.
        /// </summary>
        private bool IsMigrateLongPathData(TCService service, TCChatFile tcFile, string fileUrl)
        {
            bool needMigrate = true;
            if (fileUrl.Length >= TCConstant.MaxOneDriveUrlLength)
            {
                if (service.TCServiceDescriptor.TruncateLongFileName)
                {
                    var chat = tcFile.HasRenamed ? "(" + tcFile.SlackFile.Id + ")" : "";
                    var result = FileNameManager.Instance.EscapeLongPath(fileUrl, chat);
                    if (!string.Equals(result, tcFile.Name))
                    {
                        tcFile.Name = result;
                        // The bitwise OR keeps any change flags set earlier.
                        tcFile.ChangedEx |= ChangedEx.ChangedName;
                    }
                }
                else
                {
                    needMigrate = false;
                }
            }

            return needMigrate;
        }

        /// <summary>
        /// Inserts the id in parentheses before the last extension, so report.v2.pdf with id F1
        /// becomes report.v2(F1).pdf. A name with no dot is returned unchanged.
        /// </summary>
        private string RenamedChatFileName(string orignalName, string uniqueId)
        {
            string changedName = orignalName;
            if (changedName.Contains("."))
            {
                changedName = orignalName.Substring(0, changedName.LastIndexOf("."));
                string ext = orignalName.Substring(orignalName.LastIndexOf("."));
                changedName = changedName + "(" + uniqueId+ ")" + ext;
            }

            return changedName;
        }

        /// <summary>
        /// Runs on the per-file pool thread. It downloads the Slack file to the given path through
        /// the Slack service with the job encryption key. Posts and canvases are then read back,
        /// converted to HTML inside the post template with inline images, and written again to the
        /// same path. Archived files are not downloaded but still return Success after a skip
        /// report. Any exception becomes a failed response for tcFile.
        /// </summary>
        private OperationResponse DownloadFiles(TCChatFile tcFile, string path = "")
        {
            var scFile = tcFile.OriginalObject.ParseObject<SCChatFile>();
            logger.Debug("Start to download file:" + scFile.Id + ",path:" + path + ".");
            try
            {
                Util.SlackOfflineAPI.Objects.File file = scFile.SlackFile;
                // The skip report for archived files is written here. The Success result lets
                // HandleFiles keep the file in its list.
                if (file.IsArchivedFile())
                {
                    Data.Processor.Plugin.ReportCenter.Instance.RecordSkipReport(scFile, null,
                        MigrationReport.Slack_ThirdPartAppFileNotSupport, nameof(MigrationReport.Slack_ThirdPartAppFileNotSupport));
                    return new OperationResponse
                    {
                        Result = OperationResult.Success
                    };
                }
                // Wait() blocks this pool thread until the download ends, and that wait is what
                // the timeout in HandleFiles bounds.
                scFile.SCService.SlackChatService.Download(file, path, TCGlobalCache.EncryptionKey).Wait();
                // Only post and canvas files that produced a local file are rewritten; other types
                // stay as downloaded.
                if ((file.IsPost() && System.IO.File.Exists(path)) || (file.IsCanvas() && System.IO.File.Exists(path))) 
                {
                    string fileStr = string.Empty;
                    byte[] buff = new byte[64 * 1024];
                    // The file is read through EncryptionStream with the job key, in 64 KB chunks,
                    // into memory, then decoded as UTF-8.
                    using (var stream = new EncryptionStream(new FileStream(path, FileMode.Open, FileAccess.Read),
                                    TCGlobalCache.EncryptionKey, false))
                    {
                        var dataBytes = new List<byte>();
                        var nRead = stream.Read(buff, 0, buff.Length);
                        while (nRead > 0)
                        {
                            // Only the first nRead bytes of the buffer are copied, so a short
                            // final read adds no stale bytes.
                            dataBytes.AddRange(buff.ToList().GetRange(0, (int)nRead));
                            nRead = stream.Read(buff, 0, buff.Length);
                        }
                        fileStr = Encoding.UTF8.GetString(dataBytes.ToArray());
                    }

                    PostContent content = null;
                    // Canvas text is trimmed at the end and its newlines removed before
                    // conversion. For posts, content stays null, so the text is converted as read.
                    if (file.IsCanvas())
                    {
                        fileStr = fileStr.TrimEnd();
                        fileStr = fileStr.Replace("\n", "");
                        content = new PostContent { Full = fileStr, Preview = fileStr };
                    }
                    string content_str = string.Empty;
                    // Static StringExtention fields are assigned the current services just before
                    // the Convert calls below.
                    StringExtention.scService = scFile.SCService;
                    StringExtention.tcService = this.service;
                    if (String.IsNullOrEmpty(content?.Full))
                    {
                        content_str = fileStr;
                        content_str = content_str.Convert<string,string>(new PostFileFormatConvert());
                    }
                    else
                    {
                        content_str = content?.Full.Convert<string, string>(new PostFileFormatConvert());
                    }
                    string tempTemplate = TCHtmlResources.SlackPostFileTemplate_html;
                    // The title falls back to the file name and is HTML-encoded. The converted
                    // content is inserted without encoding, and a null result inserts nothing.
                    tempTemplate = tempTemplate.Replace("{Title}", System.Net.WebUtility.HtmlEncode(file.Title ?? file.Name)).Replace("{HtmlContent}", (content_str == null ? "" : content_str));
                    tempTemplate = OperateImgLink(tempTemplate, scFile.SCService);
                    // The original download is deleted and the same path rewritten, so HandleFiles
                    // finds the HTML version at the path it already holds.
                    System.IO.File.Delete(path);

                    var tempBytes = Encoding.UTF8.GetBytes(tempTemplate);
                    using (var stream = new EncryptionStream(new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write),
                                   TCGlobalCache.EncryptionKey))
                    {
                        stream.Write(tempBytes, 0, tempBytes.Length);
                        stream.Flush();
                        // Size becomes the written stream's length, replacing the Slack-reported
                        // size.
                        file.Size = (int)stream.Length;
                    }
                }

                var attachment = new SlackFile();
                attachment.Path = path;

                logger.Debug("Finished to download a file:" + scFile.Id);

                return new OperationResponse
                {
                    Result = OperationResult.Success
                };
            }
            catch (Exception e)
            {
                logger.Error($"Failed to download the file. Exception:{e}");
                // The exception text is rebuilt by O365GroupUtility.RetrieveException before it is
                // turned into a failed response for tcFile.
                return new Exception(O365GroupUtility.RetrieveException(e, true)).GetOperationResponse<DataItem, TCErrorCode>(tcFile);
            }
        }

        /// <summary>
        /// Replaces each anchor whose href points to an image with an inline img element that
        /// carries the image as Base64 data. The Slack file id is taken from the link, and the file
        /// is looked up and downloaded to a temp path. Every occurrence of the anchor's outer HTML
        /// is then replaced. Any exception returns the template with no replacement, because the
        /// template changes only in the final loop.
        /// </summary>
        private string OperateImgLink(string tempTemplate, SCService scService)
        {
            try
            {
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(tempTemplate);
                var aNodes = doc.DocumentNode.SelectNodes("//a");
                if (aNodes != null)
                {
                    var changeLinks = new Dictionary<string, string>();
                    foreach (var aNode in aNodes)
                    {
                        if (aNode.Attributes.Contains("href") &&
                            !String.IsNullOrEmpty(aNode.Attributes["href"].Value) &&
                            aNode.Attributes["href"].Value.IsImageFile())
                        {
                            string fileId = "";
                            // The patterns pull the id from /files/ links and from the text after
                            // the first dash of a files-pri segment. Within each pattern the first
                            // acceptable match is kept, and an acceptable match from a later
                            // pattern replaces it.
                            var regexs = new List<Regex>()
                            {
                                new Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)(/|$)",RegexOptions.IgnoreCase),
                                new Regex(@"\.slack\.com/files-pri/.*?-(?<fileId>.*?)(/|$)", RegexOptions.IgnoreCase),
                                new Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)\?", RegexOptions.IgnoreCase),
                            };
                            foreach (var regex in regexs)
                            {
                                var matches = regex.Matches(aNode.Attributes["href"].Value);

                                foreach (var match in matches)
                                {
                                    var fileIdTemp = ((System.Text.RegularExpressions.Match)match).Groups["fileId"].Value;
                                    // Empty ids and ids longer than 12 characters are rejected.
                                    if (!String.IsNullOrEmpty(fileIdTemp) && fileIdTemp.Length <= 12)
                                    {
                                        fileId = fileIdTemp;
                                        break;
                                    }

                                }
                            }

                            if (!String.IsNullOrEmpty(fileId))
                            {
                                // Each linked file is looked up and downloaded one at a time,
                                // synchronously. A failed lookup leaves the anchor as it is.
                                var scFileR = scService.InitializeProperties(new SCChatFile(fileId.Trim()))
                                    .GetAwaiter().GetResult();
                                if (scFileR.Result == OperationResult.Success)
                                {
                                    var scChatFile = scFileR.DataObject.ParseObject<SCChatFile>();

                                    string filePath = Path.Combine(TCGlobalCache.JobFolder, "JobTempDataDir",
                                        Guid.NewGuid() + Path.GetExtension(FileNameManager.Instance.GenerateFileNameEntity(scChatFile.SlackFile, out _, out _).Item1));

                                    scService.SlackChatService.Download(scChatFile.SlackFile, filePath, TCGlobalCache.EncryptionKey).Wait();

                                    if (System.IO.File.Exists(filePath))
                                    {
                                        var base64Data = string.Empty;
                                        byte[] buff = new byte[64 * 1024];
                                        using (var stream = new EncryptionStream(
                                                   new FileStream(filePath, FileMode.Open, FileAccess.Read),
                                                   TCGlobalCache.EncryptionKey, false))
                                        {
                                            var dataBytes = new List<byte>();
                                            var nRead = stream.Read(buff, 0, buff.Length);
                                            while (nRead > 0)
                                            {
                                                dataBytes.AddRange(buff.ToList().GetRange(0, (int)nRead));
                                                nRead = stream.Read(buff, 0, buff.Length);
                                            }

                                            base64Data = System.Convert.ToBase64String(dataBytes.ToArray());
                                            // Images wider than 680 px are scaled to 680 px with
                                            // the aspect ratio kept. A 1360×800 original gets
                                            // width 680 and height 400, while narrower images keep
                                            // their original size.
                                            var width = scChatFile.SlackFile.OriginalW > 680
                                                ? 680
                                                : scChatFile.SlackFile.OriginalW.Value;
                                            var height = scChatFile.SlackFile.OriginalW > 680
                                                ? (scChatFile.SlackFile.OriginalH * 680 /
                                                  scChatFile.SlackFile.OriginalW).Value
                                                : scChatFile.SlackFile.OriginalH.Value;
                                            var newImgLink =
                                                $"<img style=\"vertical-align:bottom; width:{width}px; height:{height}px\"  src=\"data:image/png;base64,{base64Data}\">";
                                            // The same anchor HTML appearing twice is recorded
                                            // once, and the Replace below then changes every
                                            // occurrence of it.
                                            if (!changeLinks.ContainsKey(aNode.OuterHtml))
                                            {
                                                changeLinks.Add(aNode.OuterHtml, newImgLink);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (var changeLink in changeLinks)
                    {
                        tempTemplate = tempTemplate.Replace(changeLink.Key, changeLink.Value);
                    }
                }
            }
            catch (Exception )
            {
                return tempTemplate;
            }
            return tempTemplate;
        }

        /// <summary>
        /// Works only for files whose mode is email; other modes get an empty list. It gathers
        /// attachment URLs from the file's list and, when OriginalAttachmentCount is above zero
        /// (result is still empty there), from files-email-priv links in the downloaded content.
        /// Each distinct URL is downloaded to its own temp path, with one entry per URL.
        /// </summary>
        private List<SlackFileAttachment> DownloadAttchment(Util.SlackOfflineAPI.Objects.File file, string path, SlackChatService slackChatService)
        {
            List<SlackFileAttachment> result = new List<SlackFileAttachment>();
            if ("email".Eq(file.Mode))
            {
                // The set is case-insensitive, so a URL listed both as an attachment and in the
                // content is downloaded once.
                HashSet<string> urls = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                if (file.Attachments != null && file.Attachments.Count > 0)
                {
                    file.Attachments.ForEach(a => urls.Add(a.Url));
                }

                if (file.OriginalAttachmentCount > result.Count)
                {
                    var fullContent = string.Empty;

                    byte[] buff = new byte[64 * 1024];
                    using (var stream = new EncryptionStream(new FileStream(path, FileMode.Open, FileAccess.Read),
                        TCGlobalCache.EncryptionKey, false))
                    {
                        var dataBytes = new List<byte>();
                        var nRead = stream.Read(buff, 0, buff.Length);

                        while (nRead > 0)
                        {
                            dataBytes.AddRange(buff.ToList().GetRange(0, (int)nRead));
                            nRead = stream.Read(buff, 0, buff.Length);
                        }

                        fullContent = Encoding.UTF8.GetString(dataBytes.ToArray());
                    }

                    GetUrls(fullContent).ForEach(t => urls.Add(t));
                }

                foreach (var url in urls)
                {
                    // The name defaults to the last URL segment and is replaced by the matching
                    // attachment's FileName. With several matches, the last one wins.
                    string name = Path.GetFileName(url);
                    foreach (var a in file.Attachments)
                    {
                        if (a.Url.Equals(url, StringComparison.OrdinalIgnoreCase))
                        {
                            name = a.FileName;
                        }
                    }
                    string filePath = Path.Combine(TCGlobalCache.JobFolder, "JobTempDataDir", Guid.NewGuid().ToString() + Path.GetExtension(url));
                    var tempFile = new Util.SlackOfflineAPI.Objects.File()
                    {
                        UrlPrivateDownload = url,
                        Size = file.Attachments.Any(sub => sub.Url == url) ? file.Attachments.First(sub => sub.Url == url).Size : 0
                    };
                    // A bare File holding only the URL and a size is passed to the Slack service.
                    // The size is 0 for URLs found only in the content.
                    slackChatService.Download(tempFile, filePath, TCGlobalCache.EncryptionKey).Wait();
                    // Id is the upper-cased hash of the URL, so the same URL always yields the
                    // same id.
                    result.Add(new SlackFileAttachment()
                    {
                        Id = url.ToHash().ToUpper(),
                        Name = name,
                        Url = url,
                        Path = filePath,
                        Size = tempFile.Size
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Collects every double-quoted files-email-priv URL on the files-origin host. The lazy
        /// match stops at the next quote, and the surrounding quotes are trimmed off.
        /// </summary>
        private List<string> GetUrls(string content)
        {
            List<string> urls = new List<string>();
            Regex r = new Regex("\"https://files-origin.slack.com/files-email-priv/.*?\"");
            foreach (Match m in r.Matches(content))
            {
                urls.Add(m.Value.Trim('\"'));
            }

            return urls;
        }
    }
}
