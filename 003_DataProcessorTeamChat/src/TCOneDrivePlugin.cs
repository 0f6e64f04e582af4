/*
 * Queues a OneDrive sub-job after a chat item has been written. AfterWrite continues only when the
 * context holds a succeeded OperationResponse wrapping a TCContainer at the Msg level. It also
 * needs the service descriptor to enable chat files in OneDrive and to report that the scope user
 * has a OneDrive, a job ID that does not start with "sc", and no stop request. StartOneDriveSubJob
 * then fills the first mapping DTO of the resolved migration message with both users' drive URLs.
 * The resulting list is stored as sub-job information, and any exception is logged rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Adonis.Migration.Contract.Object.TeamChat;
using RalmeNo.GCommon.Utility;
using Data.Processor.Message;
using Data.Processor.Plugin;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public class TCOneDrivePlugin : DataPlugin
    {
        /// <summary>
        /// The copy request passed in by the plugin builder; only its JobId is read, to skip
        /// Slack-style jobs.
        /// </summary>
        private CopyRequestMessage currentJobMessage;
        public TCOneDrivePlugin(CopyRequestMessage message)
        {
            currentJobMessage = message;
        }

        public override void AfterWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }
            var tcPluginContext = pluginContext as TCPluginContext;
            if (tcPluginContext == null) return;
            // After a write, only an OperationResponse in OriginalDataObject is handled; anything
            // else leaves the plugin without action.
            var response = pluginContext.OriginalDataObject as OperationResponse;

            if (response == null || !(response.GetData() is TCContainer))
            {
                return;
            }
            if (response.Result != OperationResult.Succeed ||
                ((TCContainer)response.GetData()).DataType != (int)TCObjectLevel.Msg)
            {
                return;
            }
            TCServiceDescriptor tcServiceDescriptor = AveObjectUtility.ParseObject<TCServiceDescriptor>(pluginContext.DataService.ServiceDescriptor);
            // ToLower makes the prefix test case-insensitive, so both "SC01" and "sc01" skip the
            // sub-job.
            if (tcServiceDescriptor == null || !tcServiceDescriptor.IsMigrateChatFilesInOneDrive || currentJobMessage.JobId.ToLower().StartsWith("sc"))
            {
                logger.Debug("No need to start onedrive job for this mapping");
                return;
            }
            // This second gate adds the requirement that the scope user owns a OneDrive.
            if (!tcServiceDescriptor.IsMigrateChatFilesInOneDrive || !tcServiceDescriptor.IsScopeUserHasOneDrive)
            {
                logger.Debug("No need to start onedrive job for this mapping");
                return;
            }

            if (StopController.NeedStopJob)
            {
                logger.Debug("No need to start onedrive job for this mapping, due to set the job stop.");
                return;
            }

            logger.Debug("Start to create mappings for one drive job.");
            try
            {
                TCPluginContext teamChatPluginContext = AveObjectUtility.ParseObject<TCPluginContext>(pluginContext);
                // The source service is reached through the response data cast to TCChatUser and
                // then its OriginalObject. If either cast yields null, StartOneDriveSubJob
                // receives null and throws, which the catch below logs.
                List<TeamChatUserMappingDto> tcGetSubjobDto = StartOneDriveSubJob(((response.GetData() as TCChatUser)?.OriginalObject as TCChatUser)?.TCService, teamChatPluginContext.TCService);
                if (tcGetSubjobDto.Count == 0)
                {
                    logger.Info("There is no sub job need to run.");
                    return;
                }
                // Sub-job information is recorded only when a DTO was produced.
                ReportCenter.Instance.InsertSubJobsInformation(tcGetSubjobDto);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to start the onedrive subjob, Detail:{e}");
            }
        }

        /// <summary>
        /// Returns at most one mapping DTO. The list is empty when either side's descriptor says
        /// the scope user has no OneDrive, or when the resolved message carries no mapping DTOs.
        /// Both drives are read from each service's cached chat user.
        /// </summary>
        private List<TeamChatUserMappingDto> StartOneDriveSubJob(TCService srcService, TCService destService)
        {
            List<TeamChatUserMappingDto> tcGetSubjobDto = new List<TeamChatUserMappingDto>();
            if (srcService.TCServiceDescriptor.IsScopeUserHasOneDrive && destService.TCServiceDescriptor.IsScopeUserHasOneDrive)
            {
                Drive srcDrive = srcService.Cache.ChatUser.UserDrive;
                Drive destDrive = destService.Cache.ChatUser.UserDrive;
                // The registered MigrationMessage must parse as a TeamChatMigrationMessage; only
                // its first mapping DTO is used, and its URLs are overwritten.
                var getSubjobDto = AveObjectUtility.ParseObject<TeamChatMigrationMessage>(Resolver.Default.Resolve<MigrationMessage>()).MappingDtos.FirstOrDefault();
                if (getSubjobDto != null)
                {
                    getSubjobDto.SourceUrl = srcDrive.WebUrl;
                    getSubjobDto.DestUrl = destDrive.WebUrl;
                    tcGetSubjobDto.Add(getSubjobDto);
                }
            }
            return tcGetSubjobDto;
        }
    }
}
