/*
 * Builds one display row of the sync detail report from a stored sync detail entity. The stored
 * numeric type, status and action codes are cast to their enums and turned into text for the given
 * culture. The start time is formatted with the given offset.
 */
using Data.Wrapper;
using Data.Wrapper.Resource;
using Data.Wrapper.TeamChat;
using System;
using System.Globalization;
using Util.ChatUtil;

namespace Data.Processor.TeamChat
{
    public class TCSyncDetailReportModel
    {
        public string StartTime { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string SourcePath { get; set; }
        public string DestinationPath { get; set; }
        public string ActionType { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
        public string ErrorCode { get; set; }

        public static TCSyncDetailReportModel ConvertFromSyncDetailEntity(Data.Processor.Plugin.SyncDetailEntity syncDetail, int dateTimeOffset, CultureInfo cultureInfo)
        {
            // Each cast reinterprets the stored integer as the enum. The result is only meaningful
            // when the stored value matches a defined member.
            var report = new TCSyncDetailReportModel
            {
                StartTime = syncDetail.StartTime.ToDateTimeString(dateTimeOffset),
                Name = syncDetail.SourceName,
                Type = ((TCObjectLevel)syncDetail.SourceType).GetResource(cultureInfo),
                SourcePath = syncDetail.SourcePath,
                DestinationPath = syncDetail.DestinationPath,
                Status = ((Plugin.SyncStatus)syncDetail.Status).GetResource(cultureInfo),
                ActionType = ((Data.Wrapper.ActionType)syncDetail.ActionType).GetResource(cultureInfo)
            };
            // The comment arguments are stored as JSON text and deserialized to a string array.
            // When they are null, null is passed in place of an array.
            report.Comment = syncDetail.CommentKey.GetResource(syncDetail.CommentArgs?.JsonDeserialize<string[]>(), syncDetail.Comment, cultureInfo);
            report.ErrorCode = syncDetail.ErrorCode;

            return report;
        }
    }
}
