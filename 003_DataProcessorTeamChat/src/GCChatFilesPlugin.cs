/*
 * Turns a batch of source chat file items into destination chat file objects just before they are
 * written, and returns only those that should be migrated and were downloaded. Initialize must run
 * first, because it stores the service and descriptor that every later step reads. BeforeWrite
 * hands file-type contexts to Convert, which loads stored mapping records by source id and then
 * runs HandleFile for each item through ParallelExecute, blocking until all of them finish.
 * HandleFile asks IsNeedMigrate whether the file is wanted, weighing the mapping record, any
 * existing destination file and the conflict setting. It then downloads the file under a timeout
 * and fills in creator, modifier and permissions from user mappings, and accepted files go into
 * one shared list under a lock.
 */
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Teams;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Util.Graph;
using Data.Wrapper.TeamChat.SPMT;
using Data.Wrapper.TeamChat;
using Amib.Threading;
using RalmeNo.GCommon.Utility;
using Util.ChatUtil;
using HtmlAgilityPack;
using Data.Wrapper.Resource;
using RalmeNo.GCommon.Contract.ErrorCode;
using RalmeNo.Migration.Common;
using RalmeNo.Migration.Common.Resources;
using RalmeNo.Wrapper.Common;
using Data.Processor.Plugin;

namespace Data.Processor.TeamChat
{
    public class GCChatFilesPlugin : DataPlugin
    {
        /// <summary>
        /// Set by Initialize. It holds the destination cache (user drive, user site, cached list
        /// items) and the descriptor options that are read throughout the class.
        /// </summary>
        private TCService service;
        /// <summary>
        /// Taken from the first item's DataService on the first Convert call and then kept for
        /// later calls. It supplies the download timeout and the source user lookups in
        /// MapMetadataUser.
        /// </summary>
        private GCService gcService;
        private TCServiceDescriptor tcServiceDescriptor;
        /// <summary>
        /// Substitute timestamp that GetFileMetadataTime returns for a missing or minimum source
        /// time. It is built with a zero offset, so it is a UTC time.
        /// </summary>
        private DateTime minFileMetadataTime = new DateTimeOffset(1900, 1, 1, 0, 0, 0, TimeSpan.Zero).UtcDateTime;
        /// <summary>
        /// Guards the shared result list, which HandleFile calls running through ParallelExecute
        /// add to.
        /// </summary>
        private readonly object obj = new object();
        public GCChatFilesPlugin() : base() { }

        #region Overrides

        /// <summary>
        /// Unwraps the plugin context step by step with ParseObject. The context must carry a
        /// TCService whose ServiceDescriptor is a TCServiceDescriptor.
        /// </summary>
        public override void Initialize(DataPluginContext pluginContext)
        {
            base.Initialize(pluginContext);
            var context = AveObjectUtility.ParseObject<TCPluginContext>(pluginContext);
            service = AveObjectUtility.ParseObject<TCService>(context.DataService);
            tcServiceDescriptor = AveObjectUtility.ParseObject<TCServiceDescriptor>(service.ServiceDescriptor);
        }

        public override void Completed(DataPluginContext pluginContext)
        {
            base.Completed(pluginContext);
        }

        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            // Only file-type contexts with an enumerable original object are handled. Anything
            // else leaves AfterDataObject untouched.
            if (pluginContext.IsTerminate)
            {
                return;
            }

            var context = pluginContext as TCPluginContext;
            if (context == null)
            {
                return;
            }

            if (context.TCDataType != TCDataType.ChatFile)
            {
                return;
            }

            var origObj = context.OriginalDataObject as IEnumerable<DataItem>;
            if (origObj == null)
            {
                return;
            }
            logger.Debug($"Start to process plugin for user files, user name:{context.Parent?.Name}");

            // AfterDataObject is replaced with only the files that passed IsNeedMigrate and
            // downloaded successfully. Skipped or failed items are left out, so the writer can
            // receive fewer items than came in.
            context.AfterDataObject = Convert(context);
            logger.Debug($"End to process plugin for user files, user name:{context.Parent?.Name}.");
        }

        private List<TCChatFile> Convert(TCPluginContext context)
        {
            List<TCChatFile> tCChatFiles = new List<TCChatFile>();
            // Every file's FullPath is built under this drive's web URL.
            var destDrive = service.Cache.ChatUser.UserDrive;

            var chatFiles = AveObjectUtility.ParseObject<IEnumerable<DataItem>>(context.OriginalDataObject);
            gcService = gcService ?? chatFiles.FirstOrDefault()?.DataService as GCService;
            // Minutes to wait for one download. When the source service is missing, or its value
            // is zero or negative, the lifted comparison is false and 60 is used; a setting of 15,
            // for example, gives a 15-minute wait in HandleFile.
            int downloadFileTimeOut = gcService?.GCServiceDescriptor.DownloadTimeOutMinutes > 0 ? (int)(gcService?.GCServiceDescriptor.DownloadTimeOutMinutes) : 60;

            // Mapping records from earlier runs, fetched in one query by the source ids of this
            // batch.
            IEnumerable<ChatFileMappingEntity> mappingInfo = ReportCenter.Instance.Database.LoadByIds<ChatFileMappingEntity>("SrcId", chatFiles.Select(c => c.Id));

            // Indexed by SrcId so IsNeedMigrate can look up a file by its source id. If two
            // records share a SrcId, the later one in the loop wins.
            ConcurrentDictionary<string, ChatFileMappingEntity> chatFileMappings = new ConcurrentDictionary<string, ChatFileMappingEntity>();
            foreach (ChatFileMappingEntity mapping in mappingInfo)
            {
                chatFileMappings[mapping.SrcId] = mapping;
            }
            // Blocks on the returned task until every item has been handled, passing the
            // descriptor's FileParallelCount as the concurrency value. Each callback awaits
            // HandleFile, which adds to tCChatFiles under the lock.
            chatFiles.ParallelExecute<DataItem>(
                async chatFile =>
                {
                    logger.Info($"Parallel execute for file {chatFile}.");
                    await HandleFile(chatFile, tCChatFiles, destDrive, downloadFileTimeOut, chatFileMappings);
                    return;
                },
                this.tcServiceDescriptor.FileParallelCount).GetAwaiter().GetResult();
            // Progress advances by the number of accepted files, not by the input count.
            ReportCenter.Instance.AddFilesCountForProgress(tCChatFiles.Count);
            return tCChatFiles;
        }

        /// <summary>
        /// Builds the destination object for one source file, decides whether it is needed,
        /// downloads it and, on success, fills in metadata and permissions before adding it to the
        /// shared list. Items that do not parse as GCChatFile, or that arrive after a stop was
        /// requested, are dropped without a report.
        /// </summary>
        private async Task HandleFile(DataItem chatF, List<TCChatFile> tCChatFiles, Drive destDrive, int downloadFileTimeOut,
            ConcurrentDictionary<string, ChatFileMappingEntity> chatFileMappings)
        {
            AveObjectUtility.TryParseObject(chatF, out GCChatFile chatFile);
            if (chatFile == null || StopController.NeedStopJob)
            {
                return;
            }
            // Id and UniqueId are both the hash of the source UniqueId formatted with "D", with a
            // null UniqueId hashed as an empty string. The same value is lowercased later to look
            // up an existing destination file and, with ".dat" appended, forms FileValue.
            var fileToCreate = new TCChatFile(service, chatFile.Name_Mig)
            {
                OriginalObject = chatFile,
                Size = chatFile.Size,
                Id = (chatFile.UniqueId ?? "").StringHash().ToString("D"),
                UniqueId = (chatFile.UniqueId ?? "").StringHash().ToString("D"),
                Modified = GetFileMetadataTime(chatFile.Modified),
                Created = GetFileMetadataTime(chatFile.Created)
            };
            fileToCreate.FileValue = fileToCreate.Id.ToLower() + ".dat";
            fileToCreate.SecurityHashString = chatFile.SecurityHashString;
            fileToCreate.HasRenamed = chatFile.NeedRename;
            fileToCreate.ChangedEx = chatFile.ChangedEx;
            // The path points into the archived chat file folder of the user's drive and uses the
            // name as it stands at this point; IsNeedMigrate may change tcFile.Name afterwards.
            fileToCreate.FullPath = destDrive.WebUrl + "/" + TCConstant.ArchivedChatFileFolder + "/" + fileToCreate.Name;
            // IsNeedMigrate can rename the file, set ActionType, copy existing destination
            // permissions and record skip or failure reports. Nothing is downloaded unless it
            // returns true.
            if (IsNeedMigrate(service, fileToCreate, service.Cache.PackageData.ReturnRelativeUrl(), chatFileMappings))
            {
                // A separate one-thread pool runs DownloadFiles for each file so that GetResult
                // can bound the wait. The pool is disposed in finally on every path.
                SmartThreadPool smartThreadPool = new SmartThreadPool()
                {
                    Name = "Source Downloader" + (DateTime.UtcNow.Ticks.ToString().ToMD5HashCode()),
                    MaxThreads = 1,
                    MinThreads = 0
                };
                var result = smartThreadPool.QueueWorkItem(this.DownloadFiles, fileToCreate);
                OperationResponse fileDownloadResult = null;
                try
                {
                    // Waits at most downloadFileTimeOut minutes. The TimeSpan arguments are days,
                    // hours, minutes and seconds, so a value of 60 means one hour.
                    fileDownloadResult = result.GetResult(new TimeSpan(0, 0, downloadFileTimeOut, 0), true);
                }
                catch (Exception e)
                {
                    logger.Error($"Can not download the google file:{chatFile.Id}.Reason:{e}.");
                    // A timeout is only logged, not reported as failed here, and it leaves
                    // fileDownloadResult null so the file is not added. Any other exception
                    // becomes a failure response for this file and is recorded.
                    if (e is Amib.Threading.WorkItemTimeoutException)
                    {
                        logger.Warn($"Google download file has been recorded.");
                    }
                    else
                    {
                        fileDownloadResult = new Exception(e.Message).GetOperationResponse<DataItem, TCErrorCode>(fileToCreate);
                        ReportCenter.Instance.RecordFailedReport(fileDownloadResult);
                    }
                    // The queued work item is cancelled after either kind of exception.
                    result.Cancel();
                }
                finally
                {
                    smartThreadPool?.Dispose();
                }

                // Only a successful download continues. A failure response returned by
                // DownloadFiles has already been recorded inside that method.
                if (fileDownloadResult != null && fileDownloadResult.Result==OperationResult.Success)
                {
                    // DownloadURL is set to the source ContentLocation, the same path that
                    // DownloadFiles cleared before fetching.
                    fileToCreate.DownloadURL = chatFile.ContentLocation;
                    fileToCreate.Size= chatFile.Size;
                    // User mapping and permissions are resolved only for files that will be
                    // written. GetSecurityInfo must come after IsNeedMigrate, because it merges in
                    // any destination permissions that call copied onto the file.
                    GetMetadata(chatFile, fileToCreate);
                    GetSecurityInfo(chatFile, fileToCreate);
                    lock (obj)
                    {
                        tCChatFiles.Add(fileToCreate);
                    }
                }
            }
            // The body above runs synchronously, so the task returned to Convert is already
            // complete when this line is reached.
            await Task.CompletedTask;
        }

        /// <summary>
        /// Returns the fixed substitute time for null or DateTimeOffset.MinValue and the given
        /// value otherwise, so Created and Modified always hold a real time.
        /// </summary>
        private DateTimeOffset GetFileMetadataTime(DateTimeOffset? dateTimeOffset)
        {
            return dateTimeOffset == null || dateTimeOffset == DateTimeOffset.MinValue ? minFileMetadataTime : dateTimeOffset.GetValueOrDefault();
        }

        /// <summary>
        /// Resolves a source user id to a destination user, trying in order: the mapped target user
        /// when it has a login name, the default user for unmapped ids, a placeholder, and then the
        /// migrated chat user's own destination account. The placeholder step runs only when the
        /// source user was found and placeholders are enabled. Returns null if every step fails,
        /// and a failed source user lookup is only logged, which just rules out the placeholder
        /// step.
        /// </summary>
        private AzureUserInfo MapMetadataUser(string sourceUserid, GCChatFile thisFile)
        {
            User chatUser = null;
            try
            {
                chatUser = AveObjectUtility.ParseObject<GCChatUser>(gcService.CacheManager.GetSingleUserAsync(sourceUserid, UserProperty.UserFlag).Result);
            }
            catch (Exception ex)
            {
                logger.Warn("Failed to get source user by id:" + sourceUserid + " in " + thisFile.UniqueId + ", Message:" + ex.Message);
            }
            var userMapResult = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(sourceUserid);
            if (userMapResult.Result != OperationResult.Error && userMapResult.DataObject != null && userMapResult.DataObject.LoginName.IsNotNullOrEmpty())
            {
                return ToAzureUserInfo(userMapResult);
            }

            var notMapResult = UserMappingHandler.SrcUserMappingInstance.EnsureDefaultUser(sourceUserid);
            if (notMapResult.Result != OperationResult.Error)
            {
                return ToAzureUserInfo(notMapResult);
            }

            if (chatUser != null)
            {
                if (service.TCServiceDescriptor.UsePlaceHolder)
                {
                    // Passing null asks the cache for an existing placeholder for this principal
                    // name. A null result means a new one must be created.
                    var placeholderUser = UserMappingHandler.SrcUserMappingInstance.AddOrGetPlaceHolderFromCache(chatUser.UserPrincipalName,null);
                    if (placeholderUser == null)
                    {
                        // A new placeholder takes the next lower value of the shared index as its
                        // Id and the Base64 of a fresh GUID string's bytes as its user id. It is
                        // stored in the cache, so a later call for the same principal name reaches
                        // the else branch below and reuses it.
                        byte[] uuidBytes = Encoding.Default.GetBytes(Guid.NewGuid().ToString());
                        TCGlobalCache.UserGroupIndexId -= 1;
                        placeholderUser = new TeamUser()
                        {
                            UserPrincipalName = chatUser.UserPrincipalName,
                            Id = TCGlobalCache.UserGroupIndexId.ToString(),
                            UserId = System.Convert.ToBase64String(uuidBytes)
                        };
                        UserMappingHandler.SrcUserMappingInstance.AddOrGetPlaceHolderFromCache(chatUser.UserPrincipalName, placeholderUser);
                        return new AzureUserInfo()
                        {
                            Id = TCGlobalCache.UserGroupIndexId,
                            Name = chatUser.DisplayName,
                            IsDomainGroup = false,
                            Login = chatUser.UserPrincipalName,
                            SystemId = System.Convert.ToBase64String(uuidBytes),
                            IsPlaceHolder = true
                        };
                    }
                    else
                    {
                        return new AzureUserInfo()
                        {
                            Id = placeholderUser.Id.ToInt32(),
                            Name = chatUser.DisplayName,
                            IsDomainGroup = false,
                            Login = placeholderUser.UserPrincipalName,
                            SystemId = placeholderUser.UserId,
                            IsPlaceHolder = true
                        };
                    }
                }
            }

            // Last fallback: the destination account of the user whose chat is being migrated.
            var destResult = UserMappingHandler.SrcUserMappingInstance.EnsureDestUser<TCErrorCode>(service.Cache.ChatUser.User.UserPrincipalName);
            if (destResult.Result != OperationResult.Error)
            {
                return ToAzureUserInfo(destResult);
            }

            return null;
        }

        /// <summary>
        /// Copies the mapped user's SID, display name, group flag and login name. SystemId is left
        /// empty, unlike placeholders, which carry a generated one.
        /// </summary>
        private AzureUserInfo ToAzureUserInfo(OperationResponse<User> userMapResult)
        {
            return new AzureUserInfo()
            {
                Id = userMapResult.DataObject.SID,
                Name = userMapResult.DataObject.DisplayName,
                IsDomainGroup = userMapResult.DataObject.IsDomainGroup,
                Login = userMapResult.DataObject.LoginName,
                SystemId = string.Empty
            };
        }

        /// <summary>
        /// When the modifier cannot be resolved at all, the creator is reused, and the creator may
        /// itself be null.
        /// </summary>
        private void GetMetadata(GCChatFile chatFile, TCChatFile tcFile)
        {
            tcFile.Creator = MapMetadataUser(chatFile.CreatedBy, chatFile);
            tcFile.Modifier = MapMetadataUser(chatFile.ModifiedBy, chatFile);
            if (tcFile.Modifier == null)
            {
                tcFile.Modifier = tcFile.Creator;
            }
        }

        /// <summary>
        /// Rebuilds the file's permissions from the source role assignments, keeping each mapped
        /// member's SID with its role name and also adding the member to MembersInfor. Members that
        /// fail to map are listed in FailedUserComment instead.
        /// </summary>
        private void GetSecurityInfo(GCChatFile chatFile, TCChatFile tcFile)
        {
            // Read before RoleAssignments is replaced below. These may be the destination file's
            // permissions copied by IsNeedMigrate, and they are merged back at the end.
            List<AveRoleAssignmentInfo> oldRoleAssignments = tcFile.RoleAssignments;
            List<AveRoleAssignmentInfo> currentRoleAssignments = chatFile.RoleAssigns;

            List<AveRoleAssignmentInfo> finalRoleAssignments = new List<AveRoleAssignmentInfo>();
            // Case-insensitive keys mean the same login in different case is listed only once.
            Dictionary<string,string> failedUserCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var roleAssignment in currentRoleAssignments)
            {
                var userMapResult = UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(roleAssignment.MemberLoginName);
                if (userMapResult.Result == OperationResult.Error)
                {
                    failedUserCache[roleAssignment.MemberLoginName] = roleAssignment.MemberLoginName;
                    continue;
                }

                // Assignments that map to the migrated chat user are dropped entirely and are not
                // counted as failed either.
                if (!string.Equals(userMapResult.DataObject.Id, service.Cache.ChatUser.Id))
                {
                    if (!string.IsNullOrEmpty(userMapResult.DataObject.LoginName))
                    {
                        tcFile.MembersInfor.Add(new AzureUserInfo()
                        {
                            Id = userMapResult.DataObject.SID,
                            Name = userMapResult.DataObject.DisplayName,
                            IsDomainGroup = userMapResult.DataObject.IsDomainGroup,
                            Login = userMapResult.DataObject.LoginName,
                            SystemId = string.Empty
                        });
                        finalRoleAssignments.Add(new AveRoleAssignmentInfo()
                        {
                            PrincipalId = userMapResult.DataObject.SID,
                            RoleName = roleAssignment.RoleName
                        });
                    }
                    else
                    {
                        logger.Warn("Can not get the destination user's login name.");
                        failedUserCache[roleAssignment.MemberLoginName] = roleAssignment.MemberLoginName;
                    }
                }
            }
            tcFile.FailedUserComment = GenerateComment(failedUserCache);
            tcFile.RoleAssignments = finalRoleAssignments;
            tcFile.RoleInfos = chatFile.RoleInfos;
            tcFile.MergePermissionsFromExistedFile(oldRoleAssignments);
        }

        /// <summary>
        /// Joins the failed login names with commas, so two failures a and b give "a,b" in the
        /// dictionary's value order. With no failures the result is an empty string.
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
        /// Decides whether a file is migrated and sets its ActionType. A stored mapping with a
        /// matching security hash can skip the file by update time or force it after an earlier
        /// security failure; otherwise an existing destination file is weighed against the conflict
        /// setting. A file kept for migration may be renamed on a name clash and must fit the path
        /// length limit.
        /// </summary>
        private bool IsNeedMigrate(TCService service, TCChatFile tcFile, string parentRelativeFolderUrl, ConcurrentDictionary<string, ChatFileMappingEntity> chatFileMappings)
        {
            var isNeedMigrate = true;
            var migrateForce = false;
            var mappingCacheExist = false;
            // Destination URL inside the parent folder, using the name before any rename below. It
            // is used for the existence check and the name-clash check.
            var relativeUrl = $"{parentRelativeFolderUrl}/{tcFile.Name}";
            // Source modified time cut to whole seconds. It is compared against both the mapping's
            // stored time and the destination file's modified time.
            var dateTimeWithMicrosecond = GetDateTimeWithoutMillisecond(tcFile.Modified.GetValueOrDefault().UtcDateTime);
            if (chatFileMappings.ContainsKey(tcFile.OriginalObject.Id))
            {
                mappingCacheExist = true;
                var mapping = chatFileMappings[tcFile.OriginalObject.Id];
                // A differing hash, compared ignoring case, leaves the file needed and goes
                // straight on to the existence check.
                if (string.Equals(mapping.SrcSecurityHash, tcFile.SecurityHashString, StringComparison.OrdinalIgnoreCase))
                {
                    if (AveObjectUtility.TryParseObject<GCChatFile>(tcFile.OriginalObject, out var gcChatFile))
                    {
                        // With IgnoreSecurityException set, an earlier security failure does not
                        // force a retry, and only the update time decides.
                        if (gcChatFile.GCService.GCServiceDescriptor.IgnoreSecurityException)
                        {
                            // The stored time keeps its fractional seconds while the source time
                            // is truncated. A stored 12:00:05.750 against a source 12:00:05.900,
                            // cut to 12:00:05, is therefore not newer, and the file is skipped.
                            if (DateTime.Parse(mapping.SrcUpdateTime).ToUniversalTime() >= dateTimeWithMicrosecond)
                            {
                                logger.Info($"No need to migrate,db update time:{mapping.SrcUpdateTime},current time:{dateTimeWithMicrosecond}.Path:{gcChatFile.FullPathForReport}.");
                                isNeedMigrate = false;
                            }
                        }
                        else if (mapping.Status == (int)MigrationStatus.SecurityFailed)
                        {
                            logger.Info("Need migrate due to security exception last job.Path:{0}.", gcChatFile.FullPathForReport);
                            migrateForce = true;
                        }
                        else if (DateTime.Parse(mapping.SrcUpdateTime).ToUniversalTime() >= dateTimeWithMicrosecond)
                        {
                            logger.Info($"No need to migrate,db update time:{mapping.SrcUpdateTime},current time:{dateTimeWithMicrosecond}.Path:{gcChatFile.FullPathForReport}.");
                            isNeedMigrate = false;
                        }
                    }
                    else
                    {
                        logger.Warn("Can not get the original file :{0}.", tcFile.Name);
                    }
                }
            }
            // When the mapping has already decided to skip, nothing below runs: no report is
            // written and no new mapping is added, since one exists.
            if (isNeedMigrate)
            {
                // The lowercased UniqueId is the key into the cached destination items. Without
                // that cache, CheckFileExisted fetches the file by relativeUrl instead.
                SPFileStub existedFile = CheckFileExisted(tcFile.UniqueId.ToLower(), relativeUrl);
                if (existedFile != null)
                {
                    switch (service.TCServiceDescriptor.FileConflictResolution)
                    {
                        // Skip: an existing file is never replaced, and the skip is reported
                        // unless migration was forced.
                        case ConflictResolution.Skip:
                            logger.Info("Current document existed at destination,no need migrate by conflict resolution." +
                              "Document name:" + tcFile.Name + ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                            tcFile.ActionType = ActionType.Skip;
                            isNeedMigrate = false;

                            if (!migrateForce)
                            {
                                ReportCenter.Instance.RecordSkipReport(tcFile.OriginalObject, tcFile, MigrationReport.Migration_FileSystem_FileSameName, nameof(MigrationReport.Migration_FileSystem_FileSameName));
                            }
                            break;
                        // Overwrite: the file is replaced regardless of times. A checked-out
                        // destination file is the exception; it is reported as failed and not
                        // migrated.
                        case ConflictResolution.Overwrite:
                            tcFile.ActionType = ActionType.Overwrite;
                            if (existedFile.Level == (int)SPFile.SPFileLevel.Checkout)
                            {
                                logger.Info("Current document existed at destination,but was checked out." +
                                 "Document name:" + tcFile.Name + ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                                tcFile.ActionType = ActionType.None;
                                isNeedMigrate = false;
                                ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, null, Resources.TC_FileIsCheckedOut,
                                    nameof(Resources.TC_FileIsCheckedOut), null, ErrorCodes.TC_FileIsCheckedOut);
                            }
                            break;
                        // New, and any other setting: overwrite only when the source is newer, or
                        // equal and forced. A source at 12:00:05 against a destination at 12:00:04
                        // overwrites, while equal times skip unless forced.
                        case ConflictResolution.New:
                        default:
                            logger.Info($"SourceFileModifiedTime:{dateTimeWithMicrosecond},DestFileModifiedTime:{existedFile.TimeModified}");

                            if (dateTimeWithMicrosecond > existedFile.TimeModified || (migrateForce && dateTimeWithMicrosecond == existedFile.TimeModified))
                            {
                                tcFile.ActionType = ActionType.Overwrite;
                                if (existedFile.Level == (int)SPFile.SPFileLevel.Checkout)
                                {
                                    logger.Info("Current document existed at destination,but was checked out." +
                                      "Document name:" + tcFile.Name + ",source id:" + tcFile.OriginalObject.Id + ",destination id:" + tcFile.UniqueId);
                                    tcFile.ActionType = ActionType.None;
                                    isNeedMigrate = false;
                                    ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, null, Resources.TC_FileIsCheckedOut,
                                       nameof(Resources.TC_FileIsCheckedOut), null, ErrorCodes.TC_FileIsCheckedOut);
                                }
                            }
                            else
                            {
                                isNeedMigrate = false;
                                tcFile.ActionType = ActionType.Skip;
                                if (!migrateForce)
                                {
                                    ReportCenter.Instance.RecordSkipReport(tcFile.OriginalObject, tcFile, MigrationReport.Migration_FileSystem_FileNewVersionExists, nameof(MigrationReport.Migration_FileSystem_FileNewVersionExists));
                                }
                            }
                            break;
                    }

                    // The destination file's current permissions are copied onto the file whatever
                    // action was chosen. GetSecurityInfo later merges them with the source
                    // permissions.
                    if (existedFile.RoleAssignments != null && existedFile.RoleAssignments.Any())
                    {
                        tcFile.RoleAssignments = existedFile.RoleAssignments;
                    }
                }
                else
                {
                    // No existing file, or a lookup that threw, means a new file.
                    isNeedMigrate = true;
                    tcFile.ActionType = ActionType.New;
                }

                #region MyRegion renamed file or folder name
                if (isNeedMigrate)
                {
                    // Another item at the same URL with a different UniqueId (compared in
                    // lowercase) makes this file new under a renamed name, and HasRenamed prevents
                    // a second rename. A name without a dot comes back unchanged from
                    // RenamedChatFileName but is still marked renamed.
                    if (service.Cache.AvelistItemCollection.ContainsKey(relativeUrl))
                    {
                        if (!service.Cache.AvelistItemCollection[relativeUrl].UniqueId.ToString().ToLower().Equals(tcFile.UniqueId.ToLower()) && !tcFile.HasRenamed)
                        {
                            tcFile.Name = RenamedChatFileName(tcFile.Name, tcFile.OriginalObject.Id);
                            isNeedMigrate = true;
                            tcFile.ActionType = ActionType.New;
                            tcFile.HasRenamed = true;
                        }
                    }
                }
                #endregion

                if (isNeedMigrate)
                {
                    // The path is checked with the possibly renamed name. A path that is too long
                    // and cannot be truncated is reported as failed, and the file is dropped.
                    if (!IsMigrateLongPathData(service, tcFile, $"{parentRelativeFolderUrl}/{tcFile.Name}".Trim('/')))
                    {
                        ReportCenter.Instance.RecordFailedReport(tcFile.OriginalObject, tcFile, Resources.SC_LongPathFileFailed,
                              nameof(Resources.SC_LongPathFileFailed), null, ErrorCodes.LongPathFailed);
                        return false;
                    }
                }
                else
                {
                    // A skipped file with no mapping record gets one with status FinishedSkip. Its
                    // created and update times use the round-trip "o" format, or the current UTC
                    // time when the source value is missing.
                    if (!mappingCacheExist)
                    {
                        logger.Debug($"Current file is skipped, add into DB.{tcFile}");
                        var reportCenter = AveObjectUtility.ParseObject<TCReportCenter>(service.ReportCenter);
                        var originalChatFile = tcFile.OriginalObject as GCChatFile;
                        if (originalChatFile != null)
                        {
                            reportCenter.AddMapping(new ChatFileMappingEntity()
                            {
                                SrcId = originalChatFile.Id,
                                SrcName = originalChatFile.Name,
                                SrcUrl = originalChatFile.FullPath,
                                SrcCreatedTime = originalChatFile.Created != null ? originalChatFile.Created.GetValueOrDefault().UtcDateTime.ToString("o") : DateTime.UtcNow.ToString("o"),
                                SrcUpdateTime = originalChatFile.Modified != null ? originalChatFile.Modified.GetValueOrDefault().UtcDateTime.ToString("o") : DateTime.UtcNow.ToString("o"),
                                SrcSecurityHash = originalChatFile.SecurityHashString,
                                Status = (int)MigrationStatus.FinishedSkip
                            });
                        }
                    }
                }
            }
            return isNeedMigrate;
        }
        /// <summary>
        /// Drops sub-second precision by formatting with the "u" pattern, which carries whole
        /// seconds only, and parsing the text back adjusted to UTC. For example, 12:00:05.750
        /// becomes 12:00:05, and if parsing fails the input is returned unchanged.
        /// </summary>
        private DateTime GetDateTimeWithoutMillisecond(DateTime dateTime)
        {
            if (DateTime.TryParse($"{dateTime:u}", DateTimeFormatInfo.CurrentInfo, DateTimeStyles.AdjustToUniversal, out var result))
            {
                return result;
            }

            return dateTime;
        }

        /// <summary>
        /// Looks up the destination file by UniqueId in the cached item collection when that cache
        /// exists, and otherwise fetches it from the user site by relative URL. A found file then
        /// gets its role assignments read from its list item, keyed by the site id.
        /// </summary>
        private SPFileStub CheckFileExisted(string uniqueId, string fileRelativeUrl)
        {
            SPFileStub existedFile = null;
            try
            {
                if (service.Cache.AllListItmes != null)
                {
                    // A cache miss leaves existedFile null, so no role assignments are read.
                    if (service.Cache.AllListItmes.TryGetValue(uniqueId, out existedFile))
                    {
                        logger.Info($"Load file information successfully,file uniqueId:{uniqueId}");
                    }
                }
                else
                {
                    logger.Info("Start to get this file information by request api,file url:{0}", fileRelativeUrl);
                    var resultFile = service.Cache.UserSite.GetFile(fileRelativeUrl);
                    existedFile = new SPFileStub()
                    {
                        FileId = resultFile.UniqueId.ToString("D").ToLower(),
                        ItemId = resultFile.UniqueId.ToString("D").ToLower(),
                        TimeCreated = resultFile.TimeCreated,
                        TimeModified = resultFile.TimeLastModified,
                        Name = resultFile.Name,
                        UniqueName = resultFile.Name,
                        FullUrl = resultFile.Url,
                        Level = resultFile.Level
                    };
                }
                if (existedFile != null)
                {
                    var listItem = service.Cache.UserSite.GetListItem(existedFile.FullUrl);
                    if (listItem != null)
                    {
                        existedFile.RoleAssignments = listItem.RoleAssignments.GetRoleAssignments(listItem.ParentList.ParentWeb.Site.ID);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, from either lookup or from reading permissions, yields null,
                // which the caller treats as no existing file.
                logger.Warn("An error occured while getting file from listItemCollection,file path:{0},details:{1}", fileRelativeUrl, e.ToString());
                existedFile = null;
            }
            return existedFile;
        }

        /// <summary>
        /// Returns true when the URL is shorter than MaxOneDriveUrlLength. At or over the limit,
        /// with TruncateLongFileName set and a GCChatFile source, the name is replaced by a
        /// shortened form carrying "(UniqueId)" and true is returned; otherwise the result is
        /// false.
        /// </summary>
        private bool IsMigrateLongPathData(TCService service, TCChatFile tcFile, string fileUrl)
        {
            bool isNeedMigrate = true;
            if (fileUrl.Length >= TCConstant.MaxOneDriveUrlLength)
            {
                //if has option to trim long name
                if (service.TCServiceDescriptor.TruncateLongFileName)
                {
                    GCChatFile orignalFile = tcFile.OriginalObject as GCChatFile;
                    if (orignalFile != null)
                    {
                        string id = "(" + orignalFile.UniqueId + ")";
                        string escapedSegment = FileNameManager.Instance.EscapeLongPath(fileUrl, id);
                        // ChangedName is added to ChangedEx only when the shortened name actually
                        // differs.
                        if (!string.Equals(escapedSegment, tcFile.Name))
                        {
                            tcFile.Name = escapedSegment;
                            tcFile.ChangedEx = tcFile.ChangedEx | ChangedEx.ChangedName;
                        }
                        return true;
                    }
                }

                isNeedMigrate = false;
            }

            return isNeedMigrate;
        }

        #endregion

        /// <summary>
        /// Inserts the id before the last extension, so "report.final.pdf" with id "7" gives
        /// "report.final(7).pdf". A name without a dot is returned as it is.
        /// </summary>
        private string RenamedChatFileName(string orignalName, string uniqueId)
        {
            string Name = orignalName;
            if (Name.Contains('.'))
            {
                Name = orignalName.Substring(0, Name.LastIndexOf("."));
                string subName = orignalName.Substring(orignalName.LastIndexOf("."));
                Name = String.Format("{0}({1}){2}", Name, uniqueId, subName);
            }
            return Name;
        }

        /// <summary>
        /// Runs on the per-file pool thread. It removes any local file at ContentLocation first,
        /// then blocks on the source service's InitializeProperties for the file.
        /// </summary>
        private OperationResponse DownloadFiles(TCChatFile tcFile)
        {
            var chatFile = AveObjectUtility.ParseObject<GCChatFile>(tcFile.OriginalObject);
            logger.Debug($"Start to download file:{chatFile.Id},path:{chatFile.ContentLocation}.");
            try
            {
                if (File.Exists(chatFile.ContentLocation))
                {
                    File.Delete(chatFile.ContentLocation);
                }
                var result = ((GCService)chatFile.GCService).InitializeProperties(chatFile).Result;
                if (result.Result != OperationResult.Success)
                {
                    // A non-success result is thrown so that it takes the same path as an
                    // exception. Failures are logged, recorded as failed reports and returned
                    // rather than thrown.
                    throw new OperationResponseException(result);
                }
                logger.Debug($"Finished to download a file:" + chatFile.Id);
                return new OperationResponse()
                {
                    Result = OperationResult.Success
                };
            }
            catch (Exception e)
            {
                logger.Error($"Failed to download the file {chatFile.Id}. Exception:{e}");
                var response = e.GetOperationResponse<DataItem, TCErrorCode>(tcFile);
                ReportCenter.Instance.RecordFailedReport(response);
                return response;
            }
        }
    }
}
