/*
 * Holds one job's monitor report: state, category, start and finish text, edit time, data size,
 * and success, failure, skip and filter counters for each kind of object in the site-collection,
 * mailbox, file-server and group workloads. SucceedCount, FailedCount, SkippedCount and
 * FilteredCount read Category as a PlanCategory number and add up only the counters of that
 * category's workload, so counters of other workloads never enter its totals. The totals are
 * recomputed on every read; only the raw counters are stored.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Report
{
    /// <summary>
    /// A plain settable object with no serialization attributes. Every total is a getter computed
    /// over the int counters below.
    /// </summary>
    public class JobMonitorReportDto
    {
        /// <summary>
        /// JobState is the number and JobStateStr its text. This class sets neither from the other,
        /// so whoever fills one must fill both.
        /// </summary>
        public int JobState { get; set; }

        public string JobStateStr { get; set; }

        /// <summary>
        /// Holds a PlanCategory member cast to int. A value matching none of the members listed in
        /// the totals gives 0 for all four totals.
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// Start and finish are kept as ready-made strings; nothing in this class parses or checks
        /// them.
        /// </summary>
        public string JobStartTime { get; set; }

        public string JobFinishTime { get; set; }

        public string TimeRange { get; set; }

        /// <summary>
        /// The time when edit job.
        /// </summary>
        public DateTime JobTime { get; set; }

        //DataSize
        public double DataSize { get; set; }



        #region inner report detail

        /// <summary>
        /// Success site Collection count
        /// </summary>
        public int SuccessfulSiteCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Failed site Collection count
        /// </summary>
        public int FailedSiteCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Skipped site Collection count
        /// </summary>
        public int SkippedSiteCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Filtered counters like this one feed FilteredCount only, and only for the
        /// site-collection categories.
        /// </summary>
        public int FilteredSiteCollection { get; set; }

        /// <summary>
        /// Successful site count
        /// </summary>
        public int SuccessfulSite
        {
            get;
            set;
        }

        /// <summary>
        /// Failed site count
        /// </summary>
        public int FailedSite
        {
            get;
            set;
        }

        /// <summary>
        /// Skipped site count
        /// </summary>
        public int SkippedSite
        {
            get;
            set;
        }

        /// <summary>
        /// Filtered site count, summed with the other filtered site-collection-level counters.
        /// </summary>
        public int FilteredSite { get; set; }

        /// <summary>
        /// Successful app count
        /// </summary>
        public int SuccessfulApp
        {
            get;
            set;
        }

        /// <summary>
        /// Failed app count
        /// </summary>
        public int FailedApp
        {
            get;
            set;
        }

        /// <summary>
        /// Skipped app count
        /// </summary>
        public int SkippedApp
        {
            get;
            set;
        }

        /// <summary>
        /// Filtered app count, added into FilteredCount for the site-collection categories only.
        /// </summary>
        public int FilteredApp { get; set; }

        /// <summary>
        /// Successful list count
        /// </summary>
        public int SuccessfulList
        {
            get;
            set;
        }

        /// <summary>
        /// Failed list count
        /// </summary>
        public int FailedList
        {
            get;
            set;
        }

        /// <summary>
        /// Skipped list count
        /// </summary>
        public int SkippedList
        {
            get;
            set;
        }

        public int FilteredList { get; set; }

        /// <summary>
        /// Successful item count
        /// </summary>
        public int SuccessfulItem
        {
            get;
            set;
        }

        /// <summary>
        /// Failed item count
        /// </summary>
        public int FailedItem
        {
            get;
            set;
        }

        /// <summary>
        /// Skipped item count
        /// </summary>
        public int SkippedItem
        {
            get;
            set;
        }

        /// <summary>
        /// Filtered item count for the site-collection workload. The mailbox workload uses
        /// ex_FilteredItem instead, and the two are never added together.
        /// </summary>
        public int FilteredItem { get; set; }

        /// <summary>
        /// Successful mailbox count
        /// </summary>
        public int SuccessfulMailBox { get; set; }

        /// <summary>
        /// Failed mailbox count
        /// </summary>
        public int FailedMailBox { get; set; }

        /// <summary>
        /// Skipped mailbox count
        /// </summary>
        public int SkippedMailBox { get; set; }

        /// <summary>
        /// Filtered mailboxes join ex_FilteredFolder and ex_FilteredItem in FilteredCount for the
        /// mailbox categories.
        /// </summary>
        public int FilteredMailBox { get; set; }

        /// <summary>
        /// Successful folder count in exchange
        /// </summary>
        public int ex_SuccessfulFolder { get; set; }

        /// <summary>
        /// Failed folder count in exchange
        /// </summary>
        public int ex_FailedFolder { get; set; }

        /// <summary>
        /// Skipped folder count in exchange
        /// </summary>
        public int ex_SkippedFolder { get; set; }

        public int ex_FilteredFolder { get; set; }

        /// <summary>
        /// Successful item count in exchange
        /// </summary>
        public int ex_SuccessfulItem { get; set; }

        /// <summary>
        /// Failed item count in exchange
        /// </summary>
        public int ex_FailedItem { get; set; }

        /// <summary>
        /// Skipped item count in exchange
        /// </summary>
        public int ex_SkippedItem { get; set; }

        public int ex_FilteredItem { get; set; }

        /// <summary>
        /// Successful setting count in exchange
        /// </summary>
        public int ex_SuccessfulSetting { get; set; }

        /// <summary>
        /// Failed setting count in exchange
        /// </summary>
        public int ex_FailedSetting { get; set; }

        /// <summary>
        /// Skipped setting count in exchange
        /// </summary>
        public int ex_SkippedSetting { get; set; }

        /// <summary>
        /// The four ex_*Setting counters, this one included, enter no total; the mailbox sums use
        /// only mailbox, folder and item counters.
        /// </summary>
        public int ex_FilteredSetting { get; set; }

        /// <summary>
        /// Successful folder count in fileserver
        /// </summary>
        public int fi_SuccessfulFolder { get; set; }

        /// <summary>
        /// Failed folder count in fileserver
        /// </summary>
        public int fi_FailedFolder { get; set; }

        /// <summary>
        /// The exceptional folder and file counters enter no total, not even FailedCount.
        /// </summary>
        public int fi_ExceptionalFolder { get; set; }

        /// <summary>
        /// Skipped folder count in fileserver
        /// </summary>
        public int fi_SkippedFolder { get; set; }

        public int fi_FilteredFolder { get; set; }

        /// <summary>
        /// Successful file count in fileserver
        /// </summary>
        public int fi_SuccessfulFile { get; set; }

        /// <summary>
        /// Failed file count in fileserver
        /// </summary>
        public int fi_FailedFile { get; set; }

        public int fi_ExceptionalFile { get; set; }

        /// <summary>
        /// Skipped file count in fileserver
        /// </summary>
        public int fi_SkippedFile { get; set; }

        /// <summary>
        /// Filtered files plus fi_FilteredFolder make FilteredCount for the file-server categories.
        /// </summary>
        public int fi_FilteredFile { get; set; }

        /// <summary>
        /// Successful group count
        /// </summary>
        public int SuccessfulGroup { get; set; }

        /// <summary>
        /// Failed group count
        /// </summary>
        public int FailedGroup { get; set; }

        /// <summary>
        /// Skipped group count
        /// </summary>
        public int SkippedGroup { get; set; }

        /// <summary>
        /// For the permission, user-management and cross-tenant categories, each total is just the
        /// matching group counter.
        /// </summary>
        public int FilteredGroup { get; set; }

        /// <summary>
        /// Category decides which successful counters are added. Example: a site-collection job
        /// with SuccessfulSiteCollection 1, SuccessfulSite 4, SuccessfulList 10, SuccessfulApp 0
        /// and SuccessfulItem 200 returns 215. Any fi_ or mailbox counters set on the same object
        /// are ignored.
        /// </summary>
        public int SucceedCount
        {
            get
            {
                // Starts at 0, which is what an unmatched Category returns because the switch has
                // no default.
                int result = 0;
                switch (Category)
                {
                    // The two site-collection categories share one branch and total the same way.
                    case (int)PlanCategory.SharePointSiteCollectionMigration:
                    case (int)PlanCategory.SharePointOnlineSiteCollectionMigration:
                        {
                            // Adds all five levels, from site collection down to item.
                            result = SuccessfulSiteCollection + SuccessfulSite + SuccessfulList + SuccessfulApp + SuccessfulItem;
                            break;
                        }
                    // Five categories share the folder-and-file counters.
                    case (int)PlanCategory.FileServerMigration:
                    case (int)PlanCategory.ShareDocMigration:
                    case (int)PlanCategory.VaultMigration:
                    case (int)PlanCategory.FileServerMigrationListItem:
                    case (int)PlanCategory.LinksFolderMigration :
                        {
                            // Only folders and files count. Example: fi_SuccessfulFolder 3 and
                            // fi_SuccessfulFile 57 give 60, and the exceptional counters play no
                            // part.
                            result = fi_SuccessfulFolder + fi_SuccessfulFile;
                            break;
                        }
                    // Six mailbox categories share the mailbox, folder and item counters.
                    case (int)PlanCategory.ExchangeMigration:
                    case (int)PlanCategory.ExchangeOnlineMigration:
                    case (int)PlanCategory.GmailMigration:
                    case (int)PlanCategory.ImapMigration:
                    case (int)PlanCategory.ExchangeModern:
                    case (int)PlanCategory.ExchangeOnlineModern:
                        {
                            // Example: 2 mailboxes, 15 folders and 480 items give 497.
                            // ex_SuccessfulSetting is not added.
                            result = SuccessfulMailBox + ex_SuccessfulFolder + ex_SuccessfulItem;
                            break;
                        }
                    case (int)PlanCategory.CrossForestPermissionMigration:
                    case (int)PlanCategory.UserManagement:
                    case (int)PlanCategory.CrossTenant:
                        {
                            // Only the group counter counts for these three categories.
                            result = this.SuccessfulGroup;
                            break;
                        }
                }
                // Plain int addition in the default unchecked context wraps to a negative number
                // if the sum passes int.MaxValue.
                return result;
            }
        }

        /// <summary>
        /// Uses the same category grouping as SucceedCount over the failed counters. Example: a
        /// mailbox-category job with FailedMailBox 2, ex_FailedFolder 1 and ex_FailedItem 30
        /// returns 33.
        /// </summary>
        public int FailedCount
        {
            get
            {
                int result = 0;
                switch (Category)
                {
                    case (int)PlanCategory.SharePointSiteCollectionMigration:
                    case (int)PlanCategory.SharePointOnlineSiteCollectionMigration:
                        {
                            result = FailedSiteCollection + FailedSite + FailedList + FailedApp + FailedItem;
                            break;
                        }
                    case (int)PlanCategory.FileServerMigration:
                    case (int)PlanCategory.ShareDocMigration:
                    case (int)PlanCategory.VaultMigration:
                    case (int)PlanCategory.FileServerMigrationListItem:
                    case (int)PlanCategory.LinksFolderMigration :
                        {
                            // Only fi_FailedFolder and fi_FailedFile are added; the exceptional
                            // folder and file counts are not treated as failures here.
                            result = fi_FailedFolder + fi_FailedFile;
                            break;
                        }
                    case (int)PlanCategory.ExchangeMigration:
                    case (int)PlanCategory.ExchangeOnlineMigration:
                    case (int)PlanCategory.GmailMigration:
                    case (int)PlanCategory.ImapMigration:
                    case (int)PlanCategory.ExchangeModern:
                    case (int)PlanCategory.ExchangeOnlineModern:
                        {
                            result = FailedMailBox + ex_FailedFolder + ex_FailedItem;
                            break;
                        }
                    case (int)PlanCategory.CrossForestPermissionMigration:
                    case (int)PlanCategory.UserManagement:
                    case (int)PlanCategory.CrossTenant:
                        {
                            result = this.FailedGroup;
                            break;
                        }
                }
                return result;
            }
        }

        /// <summary>
        /// Uses the same grouping over the skipped counters. Example: a file-server category job
        /// with fi_SkippedFolder 0 and fi_SkippedFile 12 returns 12, and SkippedMailBox on the same
        /// object is ignored.
        /// </summary>
        public int SkippedCount
        {
            get
            {
                int result = 0;
                switch (Category)
                {
                    case (int)PlanCategory.SharePointSiteCollectionMigration:
                    case (int)PlanCategory.SharePointOnlineSiteCollectionMigration:
                        {
                            result = SkippedSiteCollection + SkippedSite + SkippedList + SkippedApp + SkippedItem;
                            break;
                        }
                    case (int)PlanCategory.FileServerMigration:
                    case (int)PlanCategory.ShareDocMigration:
                    case (int)PlanCategory.VaultMigration:
                    case (int)PlanCategory.FileServerMigrationListItem:
                    case (int)PlanCategory.LinksFolderMigration :
                        {
                            result = fi_SkippedFolder + fi_SkippedFile;
                            break;
                        }
                    case (int)PlanCategory.ExchangeMigration:
                    case (int)PlanCategory.ExchangeOnlineMigration:
                    case (int)PlanCategory.GmailMigration:
                    case (int)PlanCategory.ImapMigration:
                    case (int)PlanCategory.ExchangeModern:
                    case (int)PlanCategory.ExchangeOnlineModern:
                        {
                            result = SkippedMailBox + ex_SkippedFolder + ex_SkippedItem;
                            break;
                        }
                    case (int)PlanCategory.CrossForestPermissionMigration:
                    case (int)PlanCategory.UserManagement:
                    case (int)PlanCategory.CrossTenant:
                        {
                            result = this.SkippedGroup;
                            break;
                        }
                }
                return result;
            }
        }

        /// <summary>
        /// Uses the same grouping over the filtered counters. Example: a CrossTenant job with
        /// FilteredGroup 5 returns 5, whatever the other filtered counters hold.
        /// </summary>
        public int FilteredCount
        {
            get
            {
                int result = 0;
                switch (Category)
                {
                    case (int)PlanCategory.SharePointSiteCollectionMigration:
                    case (int)PlanCategory.SharePointOnlineSiteCollectionMigration:
                        {
                            result = FilteredSiteCollection + FilteredSite + FilteredList + FilteredApp + FilteredItem;
                            break;
                        }
                    case (int)PlanCategory.FileServerMigration:
                    case (int)PlanCategory.ShareDocMigration:
                    case (int)PlanCategory.VaultMigration:
                    case (int)PlanCategory.FileServerMigrationListItem:
                    case (int)PlanCategory.LinksFolderMigration :
                        {
                            result = fi_FilteredFolder + fi_FilteredFile;
                            break;
                        }
                    case (int)PlanCategory.ExchangeMigration:
                    case (int)PlanCategory.ExchangeOnlineMigration:
                    case (int)PlanCategory.GmailMigration:
                    case (int)PlanCategory.ImapMigration:
                    case (int)PlanCategory.ExchangeModern:
                    case (int)PlanCategory.ExchangeOnlineModern:
                        {
                            result = FilteredMailBox + ex_FilteredFolder + ex_FilteredItem;
                            break;
                        }
                    case (int)PlanCategory.CrossForestPermissionMigration:
                    case (int)PlanCategory.UserManagement:
                    case (int)PlanCategory.CrossTenant:
                        {
                            result = this.FilteredGroup;
                            break;
                        }
                }
                // Returns 0 for categories outside the four branches, the same as the other
                // totals.
                return result;
            }
        }

        #endregion
    }
}
