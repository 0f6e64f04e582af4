/*
 * Flat row of file-system analysis results for one item, built on JobDetailDto and carrying name,
 * location, owners, times, counts, classification, sharing and permission fields. It has no
 * data-contract attributes, so its serialized shape follows the serializer's defaults for public
 * properties.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    public class FileSystemAnalysisJobDetailDto : JobDetailDto
    {
        public string Warning { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Counts in this row are strings, so sorting or summing them needs parsing first;
        /// FileSizeInCurrentLevel is the only size field held as a number.
        /// </summary>
        public string Count { get; set; }
        public string SecurityName { get; set; }
        public string URL { get; set; }
        public string CreatedByOwner { get; set; }
        public string ModifiedByOwner { get; set; }
        /// <summary>
        /// The times are long values, not DateTime; their unit is set by the code that fills them.
        /// </summary>
        public long CreateTime { get; set; }
        public long LastModifiedTime { get; set; }
        public long LastAccessedTime { get; set; }
        public string FolderLevel { get; set; }
        public string FileExtesion { get; set; }
        public string Classification { get; set; }
        public string Suggestion { get; set; }
        public string FileCountInCurrentLevel { get; set; }
        public long FileSizeInCurrentLevel { get; set; }
        public string TotalFileCount { get; set; }
        public string TotalFolderCount { get; set; }
        public string FolderCountInLevel { get; set; }
        public string ExternalUser { get; set; }
        public string SourceId { get; set; }
        public string SharedLink { get; set; }
        public string DisplayName { get; set; }
        public string PermissionInheritance { get; set; }
        public string Permissions { get; set; }
    }
}
