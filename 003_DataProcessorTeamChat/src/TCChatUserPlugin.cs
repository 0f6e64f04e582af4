/*
 * Checks and records the chat user scope of a migration around the validate and write stages.
 * Before validation it stops the run when a global error was cached earlier or when the user id
 * for this service's role is missing, and it hooks API-call reporting into the service. After a
 * successful validation it prepares the user mapping handler. On the destination side only, it
 * then resolves which destination user the source user maps to, through Teams chat or through a
 * Slack export folder, and turns mismatches and lookup failures into specific error responses.
 * Before writing, it hands the writer the cached chat user with the original data attached.
 */
using System;
using System.IO;
using System.Linq;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.Cryptography;
using RalmeNo.Migration.Contract.Contract.Object.SlackChat;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Util.Graph;
using Util.SlackOfflineAPI;

namespace Data.Processor.TeamChat
{
    /// <summary>
    /// ChatUser data plugin
    /// </summary>
    class TCChatUserPlugin : DataPlugin
    {
        #region validate
        /// <summary>
        /// Before validate
        /// </summary>
        /// <param name="pluginContext">Plugin context</param>
        public override void BeforeValidate(DataPluginContext pluginContext)
        {
            // precheck failed, shouldn't go into plugins
            if (!string.IsNullOrEmpty(TCGlobalCache.ErrorMessage))
            {
                // A non-empty cached error message means an earlier check already failed, so the
                // cached report becomes the result and IsTerminate stops the later stages; the
                // user checks and the callback setup below are not reached.
                logger.Error($"There is a error message:{TCGlobalCache.ErrorMessage}");

                // get return data
                pluginContext.OriginalDataObject = TCGlobalCache.GetResponseReport();

                // stop execute
                pluginContext.IsTerminate = true;
                return;
            }

            // Only the id for this service's own role is checked: a source service with an empty
            // SourceUserId, or a destination service with an empty DestinationUserId, gets
            // ScopeUserNotFound and is terminated. Unlike the branch above there is no return, so
            // the callback below is still set.
            if (pluginContext.DataService.DataRole == DataRole.Source && string.IsNullOrEmpty(TCGlobalCache.SourceUserId))
            {
                logger.Warn($"The source user in mapping is invalid.Can not get it.");
                pluginContext.OriginalDataObject = new OperationResponse(Data.Wrapper.ErrorCodeCenter.ScopeUserNotFound);
                pluginContext.IsTerminate = true;
            }
            else if (pluginContext.DataService.DataRole == DataRole.Destination && string.IsNullOrEmpty(TCGlobalCache.DestinationUserId))
            {
                logger.Warn($"The destination user in mapping is invalid.Can not get it.");
                pluginContext.OriginalDataObject = new OperationResponse(Data.Wrapper.ErrorCodeCenter.ScopeUserNotFound);
                pluginContext.IsTerminate = true;
            }

            // The hard cast throws InvalidCastException when the data service is not a TCService;
            // otherwise each API call the service makes from now on is passed to
            // ReportCenter.Instance.SaveAPICall.
            TCService tCService = (TCService)pluginContext.DataService;
            tCService.SetAPICallBack(ReportCenter.Instance.SaveAPICall);
        }

        /// <summary>
        /// After validate
        /// </summary>
        /// <param name="pluginContext">Plugin context</param>
        public override void AfterValidate(DataPluginContext pluginContext)
        {
            // This is null when validation produced no OperationResponse; the null-conditional
            // below then yields null, which is not Success, so the method returns without setting
            // up the mapping.
            OperationResponse response = pluginContext.OriginalDataObject as OperationResponse;

            if (response?.Result != OperationResult.Success)
            {
                return;
            }

            if (response != null && response.Result == OperationResult.Success)
            {
                // Mapping setup runs for both roles and must come before the destination lookups
                // below, which query TCUserMappingHandler.Instance.
                TCUserMappingHandler.Instance.SetUp(((TCService)pluginContext.DataService)?.Cache, pluginContext.DataService.DataRole);
            }

            if (pluginContext.DataService.DataRole == DataRole.Destination)
            {
                // The platform comes from a static on TCReportCenter, not from this context; any
                // value other than TeamChat or SlackChat throws in the default case.
                switch (TCReportCenter.PlatformType)
                {
                    case DataProviderType.TeamChat:
                        var teamsMappingResponse =
                            TCUserMappingHandler.Instance.GetTargetMappingUser<TCErrorCode>(
                                TCGlobalCache.SourceUserId);
                        // A conflict is reported only when the lookup did not fail and the mapped
                        // id differs from the configured destination id ignoring case. For
                        // example, "ABC" against "abc" counts as a match and falls through to the
                        // else branch with the lookup's own response.
                        if (teamsMappingResponse.Result != OperationResult.Failed &&
                            !string.Equals(
                                TCGlobalCache.DestinationUserId,
                                teamsMappingResponse.DataObject.Id,
                                StringComparison.OrdinalIgnoreCase))
                        {
                            pluginContext.OriginalDataObject =
                                new OperationResponse(
                                    Wrapper.ErrorCodeCenter.ScopeUserMappingConflict);
                        }
                        else
                        {
                            // Validate source user mapping
                            // Give feedback result
                            pluginContext.OriginalDataObject = teamsMappingResponse;
                            // The else branch also runs for a matching success, so these key
                            // checks apply to both cases. They are tried in order, and the first
                            // key found in MessageKey replaces the response with an empty User and
                            // a shared error code.
                            if (teamsMappingResponse.MessageKey != null &&
                                teamsMappingResponse.MessageKey.Contains("TC_MatchMultipleUser"))
                            {
                                pluginContext.OriginalDataObject =
                                    new OperationResponse<User>(
                                        new User(),
                                        Wrapper.ErrorCodeCenter.MatchMultipleChatUser);
                            }
                            else if (teamsMappingResponse.MessageKey != null &&
                                     teamsMappingResponse.MessageKey.Contains("TC_SourceMemberNotFound"))
                            {
                                pluginContext.OriginalDataObject =
                                    new OperationResponse<User>(
                                        new User(),
                                        Wrapper.ErrorCodeCenter.ScopeUserNotFound);
                            }
                                else if (teamsMappingResponse.MessageKey != null &&
                                         teamsMappingResponse.MessageKey.Contains("UserNotExist"))
                                {
                                    pluginContext.OriginalDataObject =
                                        new OperationResponse<User>(
                                            new User(),
                                            Wrapper.ErrorCodeCenter.ScopeUserMappingFailed);
                                }
                        }

                        break;
                    case DataProviderType.SlackChat:

                        #region For Slack Chat

                        #region 转成链接类型 可能会出现中文用户名

                        // The source connection parameters hold the export folder path and the
                        // account used to reach it; the stored password is unwrapped and turned
                        // back into a string before the Slack offline service is created.
                        var connection = pluginContext.OperateParams[CommonSchema.SourceConnection].ToObject<SlackChatConnectionContent>();

                        var offlineService = new SlackChatService(
                            connection.DomainAndUserName,
                            CryptoUtil.ConvertBytesToString(CspCommunicationWrapper.UnWrapKey(connection.Password)),
                            connection.Path);

                        #endregion

                        offlineService.ConnectPath();

                        Directory.GetDirectories(connection.Path);

                        // 存在Json文件
                        var usersJson = PathExtension.Combine(connection.Path, @"users.json");
                        var orgUsersJson = PathExtension.Combine(connection.Path, @"org_users.json");
                        var dmsJson = PathExtension.Combine(connection.Path, @"dms.json");
                        var mpimsJson = PathExtension.Combine(connection.Path, @"mpims.json");

                        // The export must contain a user list (users.json or org_users.json) and a
                        // conversation list (dms.json or mpims.json). A folder with org_users.json
                        // and mpims.json passes; one with users.json alone fails with
                        // SCExportDataFormatInvalid.
                        if ((!System.IO.File.Exists(usersJson) && !System.IO.File.Exists(orgUsersJson)) ||
                            (!System.IO.File.Exists(dmsJson) && !System.IO.File.Exists(mpimsJson)))
                        {
                            logger.Warn(
                                $"File Exist status,users.json:{System.IO.File.Exists(usersJson)},dms.json:{System.IO.File.Exists(dmsJson)},mpims.json{System.IO.File.Exists(mpimsJson)}.");
                            pluginContext.OriginalDataObject = new OperationResponse(TCErrorCode.SCExportDataFormatInvalid);
                            return;
                        }

                        // usersJson
                        offlineService.ResetUsersJsonName();

                        // The source user is looked up in the export by the source scope user
                        // name, with an empty second argument; a result that is not Failed carries
                        // the user whose Id is compared with the destination user below.
                        var slackMappingResponse = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(
                            offlineService,
                            string.Empty,
                            pluginContext.OperateParams[CommonSchema.SourceScopeUserName].ToString());

                        if (slackMappingResponse.Result != OperationResult.Failed)
                        {
                            if (!string.Equals(
                                    TCGlobalCache.DestinationUserId,
                                    slackMappingResponse.DataObject.Id,
                                    StringComparison.OrdinalIgnoreCase))
                            {
                                pluginContext.OriginalDataObject =
                                    new OperationResponse(
                                        Wrapper.ErrorCodeCenter.ScopeUserMappingConflict);
                            }

                            // The top-level ids are recorded even when a conflict was reported
                            // just above; the source-to-destination pair is added or overwritten
                            // only when a source top-level id is already set.
                            ReportCenter.DestinationTopLevelId = TCGlobalCache.DestinationUserId;
                            if (!string.IsNullOrEmpty(ReportCenter.SourceTopLevelId))
                            {
                                ReportCenter.SrcToDstIdMapping.AddOrUpdate(ReportCenter.SourceTopLevelId, TCGlobalCache.DestinationUserId, (key, oldValue) => oldValue = TCGlobalCache.DestinationUserId);
                            }
                        }
                        else
                        {
                            // Validate source user mapping
                            // Give feedback result
                            pluginContext.OriginalDataObject = slackMappingResponse;
                            // Here the key checks run only for a failed lookup, unlike the Teams
                            // case, with the same order and the same error codes.
                            if (slackMappingResponse.MessageKey != null &&
                                slackMappingResponse.MessageKey.Contains("TC_MatchMultipleUser"))
                            {
                                pluginContext.OriginalDataObject =
                                    new OperationResponse<User>(
                                        new User(),
                                        Wrapper.ErrorCodeCenter.MatchMultipleChatUser);
                            }
                            else if (slackMappingResponse.MessageKey != null &&
                                     slackMappingResponse.MessageKey.Contains("TC_SourceMemberNotFound"))
                            {
                                pluginContext.OriginalDataObject =
                                    new OperationResponse<User>(
                                        new User(),
                                        Wrapper.ErrorCodeCenter.ScopeUserNotFound);
                            }
                            else if (slackMappingResponse.MessageKey != null &&
                                     slackMappingResponse.MessageKey.Contains("UserNotExist"))
                            {
                                pluginContext.OriginalDataObject =
                                    new OperationResponse<User>(
                                        new User(),
                                        Wrapper.ErrorCodeCenter.ScopeUserMappingFailed);
                            }
                        }

                        #region 获取租户ID

                        // This runs after either branch. The tenant id is the TeamId of the user
                        // found by the scope user name, read by blocking on the task, and it stays
                        // null when no user is returned.
                        TCGlobalCache.SourceTenantId =
                            offlineService.GetUserByEmail(
                                pluginContext.OperateParams[CommonSchema.SourceScopeUserName]
                                    .ToString()).Result?.TeamId;
                        // The network connection to the export path opened above is released once
                        // the export has been read.
                        AveNetworkingUtil.CancelNetUse(connection.Path);

                        #endregion

                        #endregion

                        break;
                    default:
                        throw new Exception("Invalid Type.");
                }
            }
        }
        #endregion

        #region read
        #endregion

        #region write
        /// <summary>
        /// Before write, attach the original data to the cached chat user.
        /// </summary>
        /// <param name="pluginContext">Plugin Context</param>
        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            // Each guard returns without changing AfterDataObject: a terminated run, a context
            // that is not a TCPluginContext, or a data type other than ChatUser.
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext))
            {
                return;
            }

            TCPluginContext tcPluginContext = pluginContext.ToObject<TCPluginContext>();

            if (tcPluginContext.TCDataType != TCDataType.ChatUser)
            {
                return;
            }

            (tcPluginContext.TCService.Cache.ChatUser as DataObject).OriginalObject =
                tcPluginContext.OriginalDataObject as DataObject;
            // The writer receives the cached chat user itself, which now refers back to the source
            // object through the OriginalObject set just above.
            tcPluginContext.AfterDataObject = tcPluginContext.TCService.Cache.ChatUser;
        }
        #endregion
    }
}
