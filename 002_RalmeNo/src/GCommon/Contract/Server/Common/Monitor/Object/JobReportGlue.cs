/*
 * Bundles what a job report export needs: the database setting, job type, file type, output
 * location, ReportRule flags, header, fixed widths and mapping ids. The output folder is stored as
 * ParentFolder plus Key, and Folder joins or splits the two with the platform directory separator.
 * The Is* properties read Rule as a bit set.
 */
using System;
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Action;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    public class JobReportGlue
    {
        public DatabaseSetting Setting { get; set; }

        public int JobType { get; set; }

        public ReportFileType FileType { get; set; }

        public string Key { get; set; }

        public string ParentFolder { get; set; }

        /// <summary>
        /// Get example: ParentFolder "C:\r" with Key "job1" gives "C:\r\job1". A ParentFolder that
        /// already ends in the separator gets no second one, and an empty ParentFolder yields Key
        /// alone.
        /// </summary>
        public string Folder
        {
            get
            {
                if (string.IsNullOrEmpty(this.ParentFolder))
                {
                    return Key;
                }
                return this.ParentFolder + (this.ParentFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase) ? "" : System.IO.Path.DirectorySeparatorChar.ToString()) + this.Key;
            }
            set
            {
                // A null or empty value, or one with no separator, is ignored and leaves Key and
                // ParentFolder unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    var index = value.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if (index != -1)
                    {
                        // The separator belongs to neither part. Example: "C:\r\job1"
                        // gives Key "job1" and ParentFolder "C:\r".
                        this.Key = value.Substring(index + 1);
                        if (this.Key != null)
                        {
                            this.ParentFolder = value.Substring(0, index);
                        }
                    }
                }
            }
        }

        public ReportRule Rule { get; set; }

        public List<string> Header { get; set; }

        public Dictionary<string, int> FixedWidth { get; set; }


        public List<string> MappingIds { get; set; }

        public bool IsPackage
        {
            get
            {
                // A flag counts only when all of its bits survive the mask. With Rule = Package |
                // ZipCompress, IsPackage and IsZipCompress are true and IsCalculateProgress is
                // false.
                return (this.Rule & ReportRule.Package) == ReportRule.Package;
            }
        }

        public bool IsZipCompress
        {
            get
            {
                return (this.Rule & ReportRule.ZipCompress) == ReportRule.ZipCompress;
            }
        }

        public bool IsCalculateProgress
        {
            get
            {
                return (this.Rule & ReportRule.CalculateProgress) == ReportRule.CalculateProgress;
            }
        }

        public bool FailedOnly { get; set; }

        public JobReportGlue Clone()
        {
            // Shallow copy: Setting, Header, FixedWidth and MappingIds are shared with the
            // original. Folder is assigned before Key and ParentFolder, which then overwrite
            // whatever the Folder setter derived.
            return new JobReportGlue { FileType = this.FileType, FixedWidth = this.FixedWidth, Folder = this.Folder, Header = this.Header, JobType = this.JobType, Key = this.Key, ParentFolder = this.ParentFolder, Rule = this.Rule, FailedOnly = this.FailedOnly, Setting = this.Setting, MappingIds = this.MappingIds };
        }
    }
}
