/*
 * Exercises the contract and DTO library through xUnit with objects built in memory. The tests
 * cover path checks, report glue, per-category monitor totals, a storage tree searched through
 * PRStorageTreeUtility, device and destination matching, recovery-node state, result sums,
 * sorting, role permissions, module descriptors, reflection lookups, search-DTO copying and
 * DataContract round trips. The tree tests share StorageTree, which attaches every child first and
 * only then calls InitStorageNode, so parents and full paths exist before any search. RoundTrip
 * serializes with the declared type, so a derived instance passed as its base proves the derived
 * type is registered as known.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using RalmeNo.Adonis.CentralAdmin;
using RalmeNo.Adonis.PlatformRecovery.Interface;
using RalmeNo.Adonis.PlatformRecovery.NetApp.DTO;
using RalmeNo.Adonis.PlatformRecovery.Restore.DTO;
using RalmeNo.Adonis.PlatformRecovery.Tree.DTO;
using RalmeNo.GCommon.Contract;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using RalmeNo.GCommon.Contract.Server.Common.Monitor.Object;
using RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail;
using RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Report;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Office365;
using RalmeNo.GCommon.Contract.Server.ControlPanel.RoleManager.Object;
using RalmeNo.GCommon.Contract.Server.Job.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.MicroKernel;
using Xunit;

namespace TeamChat.Tests
{
    public class ContractsTests
    {
        /// <summary>
        /// Built from the platform's separator so the expected strings match what Path.Combine
        /// produces on any OS.
        /// </summary>
        private static readonly string Separator = Path.DirectorySeparatorChar.ToString();

        [Fact]
        public void PathHelpers_JoinRelativePartsAndRefuseRootedNullOrDotOnes()
        {
            // For relative parts the helper must agree with Path.Combine, while a rooted part is
            // refused with ArgumentException.
            Assert.Equal(Path.Combine("base", "a", "b"), PathExtensionCommonContract.Combine("base", "a", "b"));
            Assert.Throws<ArgumentException>(() => PathExtensionCommonContract.Combine("base", Path.GetFullPath("etc")));
            // A null part and a call with no parts at all both give ArgumentNullException, not
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => PathExtensionCommonContract.Combine("base", null));
            Assert.Throws<ArgumentNullException>(() => PathExtensionCommonContract.Combine());
            // No assertion here: a relative path with a separator passes only if the call does not
            // throw.
            PathExtensionCommonContract.ValidUnBasePath("a" + Separator + "b");
            Assert.Throws<ArgumentNullException>(() => PathExtensionCommonContract.ValidUnBasePath(null));
            Assert.Throws<ArgumentException>(() => PathExtensionCommonContract.ValidUnBasePath(Path.GetFullPath("x")));
            // A part that starts with ".." is refused, so a relative path cannot climb above its
            // base.
            Assert.Throws<ArgumentException>(() => PathExtensionCommonContract.ValidUnBasePath(".." + Separator + "x"));
        }

        [Fact]
        public void JobReportGlue_FolderReadsBackWhatWasSetAndCloneKeepsEveryMember()
        {
            string folder = "r" + Separator + "p" + Separator + "job1";
            JobReportGlue glue = new JobReportGlue { Folder = folder };

            // Setting Folder splits at the last separator, so "r/p/job1" gives Key "job1" and
            // ParentFolder "r/p", and Folder reads back unchanged.
            Assert.Equal(new[] { "job1", "r" + Separator + "p", folder }, new[] { glue.Key, glue.ParentFolder, glue.Folder });

            // A folder without any separator is expected to leave Key at its previous "job1".
            glue.Folder = "plain";
            Assert.Equal("job1", glue.Key);
            // Folder joins ParentFolder and Key without doubling a trailing separator; with no
            // ParentFolder it is just the Key.
            Assert.Equal("x" + Separator + "k", new JobReportGlue { ParentFolder = "x" + Separator, Key = "k" }.Folder);
            Assert.Equal("k", new JobReportGlue { Key = "k" }.Folder);

            glue = new JobReportGlue { Rule = ReportRule.Package | ReportRule.CalculateProgress, Folder = folder, Setting = new DatabaseSetting(), MappingIds = new List<string> { "m1" }, JobType = 621 };
            // Package | CalculateProgress sets exactly those two flags, so IsZipCompress stays
            // false.
            Assert.Equal(new[] { true, false, true }, new[] { glue.IsPackage, glue.IsZipCompress, glue.IsCalculateProgress });

            JobReportGlue clone = glue.Clone();
            Assert.Equal(glue.Folder, clone.Folder);
            Assert.Equal(621, clone.JobType);
            // Clone shares the Setting object rather than copying it, while the scalar members and
            // mapping ids carry over.
            Assert.Same(glue.Setting, clone.Setting);
            Assert.Equal(new[] { "m1" }, clone.MappingIds);
        }

        /// <summary>
        /// Each counter gets a distinct value so that a total shows which counters its category
        /// adds up; a null category becomes 999, which the test expects to fall in no group and
        /// give zeros.
        /// </summary>
        private static JobMonitorReportDto CountedReport(PlanCategory? category)
        {
            return new JobMonitorReportDto
            {
                Category = category.HasValue ? (int)category.Value : 999,
                SuccessfulSiteCollection = 1, SuccessfulSite = 2, SuccessfulList = 3, SuccessfulApp = 4, SuccessfulItem = 5,
                fi_SuccessfulFolder = 10, fi_SuccessfulFile = 20,
                SuccessfulMailBox = 100, ex_SuccessfulFolder = 200, ex_SuccessfulItem = 300, ex_SuccessfulSetting = 7,
                SuccessfulGroup = 1000,
                FailedSiteCollection = 1, FailedItem = 2, fi_FailedFolder = 3, fi_FailedFile = 4, fi_ExceptionalFile = 50,
                FailedMailBox = 5, ex_FailedItem = 6, FailedGroup = 7,
                SkippedSite = 1, SkippedApp = 2, fi_SkippedFile = 3, SkippedMailBox = 4, ex_SkippedFolder = 5, SkippedGroup = 6,
                FilteredList = 1, FilteredItem = 2, fi_FilteredFolder = 3, ex_FilteredItem = 4, FilteredGroup = 5
            };
        }

        /// <summary>
        /// Worked totals from CountedReport: the SharePoint case adds 1+2+3+4+5=15 succeeded, 1+2=3
        /// failed, 1+2=3 skipped and 1+2=3 filtered. Links folder adds 10+20=30 and 3+4=7, leaving
        /// out fi_ExceptionalFile's 50. Gmail adds 100+200+300=600, leaving out
        /// ex_SuccessfulSetting's 7, then 5+6=11, 4+5=9 and 4. CrossTenant uses only the group
        /// counters: 1000, 7, 6 and 5.
        /// </summary>
        [Theory]
        [InlineData(PlanCategory.SharePointOnlineSiteCollectionMigration, 15, 3, 3, 3)]
        [InlineData(PlanCategory.LinksFolderMigration, 30, 7, 3, 3)]
        [InlineData(PlanCategory.GmailMigration, 600, 11, 9, 4)]
        [InlineData(PlanCategory.CrossTenant, 1000, 7, 6, 5)]
        [InlineData(null, 0, 0, 0, 0)]
        public void JobMonitorReport_TotalsSumTheCategoryGroup(PlanCategory? category, int succeeded, int failed, int skipped, int filtered)
        {
            JobMonitorReportDto report = CountedReport(category);

            Assert.Equal(new[] { succeeded, failed, skipped, filtered }, new[] { report.SucceedCount, report.FailedCount, report.SkippedCount, report.FilteredCount });
        }

        // Root → [Filers → F1 (alias "filer-one") → vol0 → share, lun], [Servers → srv], [BLOBs → blob].
        private static PRStorageTreeNodeDto StorageTree()
        {
            PRStorageTreeNodeDto root = new PRStorageTreeNodeDto("Root", PRStorageNodeTypeId.Root);
            PRStorageTreeNodeDto filers = new PRStorageTreeNodeDto("Filers", PRStorageNodeTypeId.Root_Filer);
            PRStorageTreeNodeDto servers = new PRStorageTreeNodeDto("Servers", PRStorageNodeTypeId.Root_Farm);
            PRStorageTreeNodeDto blobs = new PRStorageTreeNodeDto("BLOBs", PRStorageNodeTypeId.Root_BLOB);
            PRStorageSystemDto filer = new PRStorageSystemDto("F1");
            filer.AliasName.Add("filer-one");
            // A 20% customized reserve, which the size test adds to each child's size.
            PRStorageVolumeDto volume = new PRStorageVolumeDto("vol0") { ReservedSpaceType = PRStorageReservedSpaceType.CustomizedPercentage, ReservedSpacePercentage = 20 };
            PRStorageCIFSDto share = new PRStorageCIFSDto("share") { UsedSize = 200, IsProvisionSelected = true };
            // The share and the LUN both list "db1", so a search by that tree-node path matches
            // two nodes.
            share.PRTreeNodeList.Add("db1");
            PRStorageLUNDto lun = new PRStorageLUNDto("lun") { Size = 50, Server = "srv", MountPoints = "E:" };
            lun.PRTreeNodeList.Add("db1");
            PRStorageBLOBDto blob = new PRStorageBLOBDto("blob") { ContentDatabaseFullPath = "SQL1\\Content" };
            // Maps a device key to the blob's full path; GetNodeByPRNodePath uses this map when
            // its flag is true.
            blob.SourcePDStorageNodePath["dev1"] = "Root\\BLOBs\\blob";
            root.Children.AddRange(new[] { filers, servers, blobs });
            filers.Children.Add(filer);
            filer.Children.Add(volume);
            volume.Children.AddRange(new PRStorageTreeNodeDto[] { share, lun });
            servers.Children.Add(new PRStorageServerDto("srv", PRStorageNodeTypeId.Server));
            blobs.Children.Add(blob);
            root.Parent = null;
            // Must run after all children are attached; the tests expect it to set each Parent,
            // the full path and a "NoTest" validation key.
            PRStorageTreeUtility.InitStorageNode(root);
            return root;
        }

        [Fact]
        public void StorageTree_InitLinksParentsAndSearchesFindTheRightNodes()
        {
            PRStorageTreeNodeDto root = StorageTree();
            // The index chain walks Filers, F1, vol0, share.
            PRStorageTreeNodeDto share = root.Children[0].Children[0].Children[0].Children[0];

            Assert.Equal("Root\\Filers\\F1\\vol0\\share", share.FullPath);
            Assert.Equal("NoTest", share.ValidationResult.Key);
            Assert.Equal(PRStorageNodeTypeId.Volume, share.Parent.TypeID);
            PRStorageTreeNodeDto volume = share.Parent;
            // FindStorageNodeByFullPath ignores case, while GetNodeByFullPath is expected to need
            // the exact path.
            Assert.Same(share, PRStorageTreeUtility.FindStorageNodeByFullPath(root, "ROOT\\filers\\F1\\VOL0\\share"));
            Assert.Null(PRStorageTreeUtility.GetNodeByFullPath(root, "ROOT\\filers\\F1\\VOL0\\share"));
            Assert.Same(share, PRStorageTreeUtility.GetNodeByFullPath(root, share.FullPath));
            // ID lookup also ignores case.
            Assert.Same(share, PRStorageTreeUtility.FindStorageNodeByID(root, share.ID.ToUpperInvariant()));
            // The name match ignores case, but the type must match too, so vol0 asked for as a LUN
            // gives null.
            Assert.Same(volume, PRStorageTreeUtility.FindStorageNodeByNameAndType(root, "VOL0", PRStorageNodeTypeId.Volume));
            Assert.Null(PRStorageTreeUtility.FindStorageNodeByNameAndType(root, "vol0", PRStorageNodeTypeId.LUN));

            List<PRStorageTreeNodeDto> luns = new List<PRStorageTreeNodeDto>();
            // The ref overload appends the matches to the list it is given.
            PRStorageTreeUtility.FindStorageNodeListByTypeId(root, PRStorageNodeTypeId.LUN, ref luns);
            Assert.Equal(new[] { "lun" }, luns.Select(node => node.Name));

            PRStorageSystemDto filer = PRStorageTreeUtility.FindFilerNodeByName(root, "filer-one");
            Assert.Equal("F1", filer.Name);
            // Started at the Filers node instead of the root, the filer search is expected to find
            // nothing, even by the filer's own name.
            Assert.Null(PRStorageTreeUtility.FindFilerNodeByName(root.Children[0], "F1"));
            Assert.Equal("srv", PRStorageTreeUtility.FindServerNodeByName(root, "SRV").Name);
            Assert.Same(volume, PRStorageTreeUtility.FindVolumeNodeByName(filer, "Vol0"));
            // Walks up from the share through its parents to the first node of the Filer type.
            Assert.Same(filer, PRStorageTreeUtility.FindParentNodeByTypeId(share, PRStorageNodeTypeId.Filer));
            Assert.Equal("blob", PRStorageTreeUtility.FindBLOBNodeByContentDBFullPath(root, "SQL1\\Content").Name);
            // The content-database path match is case-sensitive.
            Assert.Null(PRStorageTreeUtility.FindBLOBNodeByContentDBFullPath(root, "sql1\\content"));
            // With the flag true, the path is treated as a device key into
            // SourcePDStorageNodePath.
            Assert.Equal("blob", PRStorageTreeUtility.GetNodeByPRNodePath(root, "dev1", true).Name);
            Assert.Same(volume.Children[0], PRStorageTreeUtility.GetNodeByPRNodePath(root, volume.Children[0].FullPath, false));
            // The overload without a flag returns the first node listing "db1", which is the share
            // because it comes before the LUN.
            Assert.Same(volume.Children[0], PRStorageTreeUtility.GetNodeByPRNodePath(root, "db1"));

            List<PRStorageTreeNodeDto> results = null;
            // Starting from null, the ref overload gathers every match in tree order.
            PRStorageTreeUtility.GetNodeByPRNodePath(root, "db1", ref results);
            Assert.Equal(new[] { "share", "lun" }, results.Select(node => node.Name));
        }

        [Fact]
        public void StorageTree_SizesAndDisplayNamesFollowTheVolumeReserve()
        {
            PRStorageTreeNodeDto root = StorageTree();
            PRStorageVolumeDto volume = (PRStorageVolumeDto)root.Children[0].Children[0].Children[0];
            PRStorageCIFSDto share = (PRStorageCIFSDto)volume.Children[0];
            PRStorageLUNDto lun = (PRStorageLUNDto)volume.Children[1];

            // Destination sizes add the 20% reserve: a used size of 200 gives 240, and a LUN size
            // of 50 gives 60.
            Assert.Equal(240, share.DestinationSize);
            Assert.Equal(60, lun.DestinationSize);
            // The volume is expected to take the share's 240 plus a fixed 1024·1024·100, without
            // the LUN's 60; the root passes on its only volume's size.
            Assert.Equal(240 + 1024.0 * 1024.0 * 100, volume.DestinationSize);
            Assert.Equal(volume.DestinationSize, root.DestinationSize);
            // A CIFS share shows as "filer (share)" and a LUN shows as "server (mount point)".
            Assert.Equal("F1 (share)", share.SourceDisplayName);
            Assert.Equal("srv (E:)", lun.SourceDisplayName);

            // With SameToSource the volume takes its own Size of 500, and a share with no used
            // size takes its DataSize of 70 without any reserve.
            volume.ReservedSpaceType = PRStorageReservedSpaceType.SameToSource;
            volume.Size = 500;
            share.UsedSize = 0;
            share.DataSize = 70;
            Assert.Equal(500, volume.DestinationSize);
            Assert.Equal(70, share.DestinationSize);

            // Prefix priority: the vFiler/vServer name replaces the filer name when both are set.
            volume.DestinationName = "d";
            Assert.Equal("d", volume.DestinationDisplayName);
            volume.DestinationFilerName = "F2";
            Assert.Equal("F2:d", volume.DestinationDisplayName);
            volume.DestinationVFilerOrVServer = "vs";
            Assert.Equal("vs:d", volume.DestinationDisplayName);

            // Adding the Customized data type makes the volume customized and not device-only.
            volume.DataTypes.Add(PRStorageNodeDataType.Customized);
            Assert.True(volume.IsCustomizedVolume);
            Assert.False(volume.IsDeviceOnlyVolume);
        }

        [Fact]
        public void StorageDevices_MatchIgnoringCaseAndEqualDestinationsShareAHashSetSlot()
        {
            PRStorageBLOBDto blob = new PRStorageBLOBDto("blob");
            PRStorageSimplyDeviceDto first = new PRStorageSimplyDeviceDto { DestinationDeviceName = "one" };
            PRStorageSimplyDeviceDto second = new PRStorageSimplyDeviceDto { DestinationDeviceName = "two" };

            // Keys ignore case: "dev2" overwrites the "DEV2" slot, so only two slots exist and
            // DEV2 now gives second.
            blob.SetDestinationPhysicalDevice("DEV1", first);
            blob.SetDestinationPhysicalDevice("DEV2", first);
            blob.SetDestinationPhysicalDevice("dev2", second);

            Assert.Equal(2, blob.Count);
            Assert.Same(first, blob.GetDestinationPhysicalDevice("dev1"));
            Assert.Same(second, blob.GetDestinationPhysicalDevice("DEV2"));
            // Assert.Throws needs the exact type, so an unknown key throws a plain Exception.
            Assert.Throws<Exception>(() => blob.GetDestinationPhysicalDevice("DEV3"));

            PRStorageVolumeDestinationInfo mirror = new PRStorageVolumeDestinationInfo { Key = "K", DestinationStorageSystem = "S", DestinationVolumeName = "V" };
            PRStorageVolumeDestinationInfo sameMirror = new PRStorageVolumeDestinationInfo { Key = "k", DestinationStorageSystem = "s", DestinationVolumeName = "v", SourceVolumeName = "other" };
            // Equality compares the key, storage system and volume name ignoring case, and ignores
            // SourceVolumeName; a missing volume name makes the two unequal.
            Assert.True(mirror.Equals(sameMirror));
            Assert.False(mirror.Equals(new PRStorageVolumeDestinationInfo { Key = "K", DestinationStorageSystem = "S" }));
            // A single HashSet entry shows that the hash code agrees with this equality.
            Assert.Single(new HashSet<PRStorageVolumeDestinationInfo> { mirror, sameMirror });
        }

        /// <summary>
        /// Places the device under either a connector or an extender, the two kinds of record
        /// PRBlobOOPInfo reads.
        /// </summary>
        private static OutSideBlobInfoDto BlobRecord(string deviceId, bool isConnector)
        {
            PhysicalDeviceDto device = new PhysicalDeviceDto { Id = deviceId, Name = deviceId + "-name" };
            return isConnector
                ? new OutSideBlobInfoDto { internalConnector = new ConnectorInfo { PhysicalDeviceDto = device } }
                : new OutSideBlobInfoDto { internalExtender = new ExtenderItem { PhysicalDeviceDto = device } };
        }

        [Fact]
        public void BlobOOPInfo_GivesEachSourceDeviceItsOwnDestinationSlot()
        {
            PRTreeBlobDataNodeDto node = new PRTreeBlobDataNodeDto
            {
                BackupedBlobRecords = new List<OutSideBlobInfoDto> { BlobRecord("C1", true), BlobRecord("C1", true), BlobRecord("E1", false) }
            };
            PRBlobOOPInfo info = new PRBlobOOPInfo("SQL1\\Content", node);
            PhysicalDeviceDto target = new PhysicalDeviceDto { Id = "T1" };

            // The two C1 records share one slot, so the count is 2, and device names keep
            // first-seen order.
            Assert.Equal(2, info.Count);
            Assert.Equal(new[] { "C1-name", "E1-name" }, info.SourcePhysicalDeviceNames);
            // For this mix of connector and extender records the test expects the ExtenderBlob
            // type.
            Assert.Equal(RalmeNo.GCommon.Contract.Tree.Object.PRNodeTypeId.ExtenderBlob, info.Type);
            // Destination slots start empty, and the indexer ignores case when setting and
            // reading.
            Assert.Null(info["C1"]);
            info["e1"] = target;
            Assert.Same(target, info["E1"]);
            Assert.Null(info["c1"]);
            // Setting an unknown key adds a slot, while reading an unknown key throws.
            info["N1"] = target;
            Assert.Equal(3, info.Count);
            Assert.Throws<Exception>(() => info["X"]);
        }

        [Fact]
        public void RecoveryNodes_RestoreNeedsASuccessfulSnapshotAndTimesParseOrFallBack()
        {
            // Restore needs a backup with a successful status and a non-empty snapshot name; each
            // later step breaks one of these conditions.
            AvailabilityReplicaInfo replica = new AvailabilityReplicaInfo { IsBackup = true, BackupStatus = JobReportDetailStatus.success, SnapshotName = "snap" };
            Assert.True(replica.CanRestore);
            Assert.True(replica.CanVerifyBackup);

            // Once verification has succeeded, verifying is no longer offered.
            replica.VerifyStatus = PRNAVerifyStatus.VerifySucceed;
            Assert.False(replica.CanVerifyBackup);
            replica.BackupStatus = JobReportDetailStatus.fail;
            Assert.False(replica.CanRestore);
            replica.BackupStatus = JobReportDetailStatus.Success;
            replica.SnapshotName = "";
            Assert.False(replica.CanRestore);

            DateTime local = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Local);
            // A start time that parses is read as local time and converted to UTC; an unparseable
            // end time gives DateTime.MinValue.
            PRTreeDataNodeDto node = new PRTreeDataNodeDto { BackupStartedTime = "2020-01-02 03:04:05", BackupCompletedTime = "garbage" };

            Assert.Equal(local.ToUniversalTime(), node.UtcStartTime);
            Assert.Equal(DateTime.MinValue, node.UtcEndTime);
        }

        [Fact]
        public void RestoreResultAddAndServiceApplicationOrder()
        {
            RestoreResult total = new RestoreResult { Length = 10, TotalCount = 10, FailedFileCount = 1 };
            // Add sums every counter: 10+5=15 for the length and total, 0+2=2 skipped, 0+3=3
            // succeeded and 1+1=2 failed.
            total.Add(new RestoreResult { Length = 5, TotalCount = 5, SkippedFileCount = 2, SuccessfulFileCount = 3, FailedFileCount = 1 });
            Assert.Equal(new long[] { 15, 15, 2, 3, 2 }, new[] { total.Length, total.TotalCount, total.SkippedFileCount, total.SuccessfulFileCount, total.FailedFileCount });

            List<ServiceApplicationObject> apps = new List<ServiceApplicationObject>
            {
                new ServiceApplicationObject { DisplayName = "alpha" },
                new ServiceApplicationObject { DisplayName = "Zeta" },
                new ServiceApplicationObject()
            };
            // The expected order puts the null name first and "Zeta" ahead of "alpha", so the
            // comparison is not a case-insensitive alphabetical one.
            apps.Sort();
            Assert.Equal(new[] { null, "Zeta", "alpha" }, apps.Select(app => app.DisplayName));
            // Any instance compares greater than null.
            Assert.Equal(1, apps[0].CompareTo(null));
        }

        [Fact]
        public void RoleManager_PermissionsAddGroupOptionsWithoutDuplicates()
        {
            RoleManagerDto role = new RoleManagerDto
            {
                Content = new RoleManagerDtoContent
                {
                    GlobalPermissions = new List<RolePermissionOptions> { RolePermissionOptions.Reporting, RolePermissionOptions.MigrationSettings },
                    MigrationSettings = new List<RolePermissionOptions> { RolePermissionOptions.MigrationPolicy },
                    Managements = new List<RolePermissionOptions>()
                }
            };

            // rolePermission lists the global options followed by the migration-settings options;
            // the empty Managements list adds nothing.
            Assert.Equal(new[] { RolePermissionOptions.Reporting, RolePermissionOptions.MigrationSettings, RolePermissionOptions.MigrationPolicy }, role.rolePermission);
            // A DTO with no Content gives an empty list rather than throwing.
            Assert.Empty(new RoleManagerDto().rolePermission);
        }

        [Fact]
        public void ProfileNameComparer_MatchesNamesIgnoringCaseButNeverEmptyNames()
        {
            List<ProfileDto> profiles = new List<ProfileDto>
            {
                new ProfileDto { Name = "Alpha" }, new ProfileDto { Name = "ALPHA" }, new ProfileDto { Name = "" }, new ProfileDto { Name = "" }
            };

            // Distinct relies on the comparer: "Alpha" and "ALPHA" merge, but the two empty names
            // stay separate because empty names never compare equal.
            Assert.Equal(new[] { "Alpha", "", "" }, profiles.Distinct(new ProfileDtoNameComparer()).Select(profile => profile.Name));
        }

        [Fact]
        public void ModuleDescriptors_ReportTheirJobTypesAndScopes()
        {
            AveModule[] modules = { new TeamChatMigration(), new SlackChatMigration(), new GoogleChatMigration(), new GoogleSpaceMigration(), new ExchangeMigration() };
            // The job types of all five modules are joined in module order into six values, so at
            // least one module reports more than one.
            Assert.Equal(new[] { 621, 623, 628, 631, 602, 605 }, modules.SelectMany(module => module.getAllJobTypes()));
            Assert.Equal(DisplayMode.Available, new TenantMigration().ModuleDisplayMode);
            Assert.Null(new SPHSMigration().getSubModules());

            AveModuleAttribute[] scopes = typeof(ExchangeMigration).GetCustomAttributes<AveModuleAttribute>().ToArray();
            // ExchangeMigration carries two module attributes; ordered by scope, their display
            // modes are Available and then None.
            Assert.Equal(new[] { DisplayMode.Available, DisplayMode.None }, scopes.OrderBy(scope => scope.Scope).Select(scope => scope.DisplayMode));
        }

        [Fact]
        public void EnumAttributesAndKnownTypes_AreFoundByReflection()
        {
            // The description is read from the enum member's attribute; a member without the
            // attribute, or a value not defined in the enum, gives null instead of throwing.
            Assert.Equal("GlobalMigration Operator", EnumExtension.GetAttribute<DescriptionAttribute>(RolePermissionOptions.Reporting).Description);
            Assert.Null(EnumExtension.GetAttribute<PlanModuleAttribute>(PlanCategory.CrossTenant));
            Assert.Null(EnumExtension.GetAttribute<DescriptionAttribute>((RolePermissionOptions)12345));
            // The test expects the module name to be the member's name when no PlanModuleAttribute
            // is present.
            Assert.Equal("CrossTenant", PlanCategory.CrossTenant.GetModuleName());

            // Exactly these two types are expected to be registered for the base node; they are
            // sorted by name to make the order fixed.
            Type[] known = AveKnownTypeContext.GetKnonwTypes(typeof(PRTreeDataNodeDto)).ToArray();
            Assert.Equal(new[] { typeof(PRBlobOOPInfo), typeof(PRTreeBlobDataNodeDto) }, known.OrderBy(type => type.Name));
            Assert.Contains(typeof(PRStorageVolumeDto), PRStorageTreeNodeDto.GetKnownTypes());
        }

        [Fact]
        public void SearchDtos_LoadCopiesCriteriaAndCloneCopiesArrays()
        {
            JobDetailSearchDto criteria = new JobDetailSearchDto { CommonSearch = "q", Skip = 5, Take = 10, Job = "j1", States = new[] { JobReportDetailStatus.fail } };
            ExchangeJobDetailSearchDto search = new ExchangeJobDetailSearchDto { MappingId = "m1" };
            search.Load(criteria);
            // Changing the criteria after Load must not reach the search, so Load copies the
            // States array instead of sharing it.
            criteria.States[0] = JobReportDetailStatus.skip;

            // Load copies the common criteria and keeps the subtype's own MappingId.
            Assert.Equal(new object[] { "q", 5, 10, "j1", "m1" }, new object[] { search.CommonSearch, search.Skip, search.Take, search.Job, search.MappingId });
            Assert.Equal(new[] { JobReportDetailStatus.fail }, search.States);

            ExchangeJobDetailSearchDto clone = search.Clone();
            Assert.Equal("m1", clone.MappingId);
            // Clone gives the copy its own States array.
            Assert.NotSame(search.States, clone.States);

            ReportingJobSearchDto reporting = new ReportingJobSearchDto { StartTime = 1, EndTime = 2, DestId = "d" };
            reporting.Load(criteria);
            ReportingJobSearchDto reportingClone = reporting.Clone();
            // Load leaves the reporting-specific fields alone, and Clone keeps them along with the
            // loaded criteria.
            Assert.Equal(new object[] { 1L, 2L, "d", "q" }, new object[] { reportingClone.StartTime, reportingClone.EndTime, reportingClone.DestId, reportingClone.CommonSearch });
        }

        [Fact]
        public void CellBox_CloneCopiesStyleAndFixWidthOnlyWidens()
        {
            CellBox box = new CellBox { Key = "k", Content = "c", Style = new CellStyle(10) };
            CellBox clone = box.Clone();
            // Widening the clone's style leaves the original at 10, so Clone copies Style instead
            // of sharing it.
            clone.Style.FixWidth(15);

            // FixWidth only widens: asking for 8 against 10 keeps 10, and it returns the style.
            Assert.Equal(10, box.Style.FixWidth(8).Width);
            Assert.Equal(15, clone.Style.Width);
        }

        private static T RoundTrip<T>(T value)
        {
            // The serializer is built for the declared type T, so a derived instance passed as its
            // base reads back only if its type is known to that base.
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream is rewound before reading, or ReadObject would start at its end.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void DataContracts_RoundTripThroughTheSerializer()
        {
            ExchangeJobDetailSearchDto search = RoundTrip(new ExchangeJobDetailSearchDto
            {
                MappingId = "m1", Take = 20, States = new[] { JobReportDetailStatus.Success, JobReportDetailStatus.filter }, DataSource = SearchDetailDataSourceType.ReportingDb
            });
            Assert.Equal(new object[] { "m1", 20, SearchDetailDataSourceType.ReportingDb }, new object[] { search.MappingId, search.Take, search.DataSource });
            // The test expects the Success member to read back as success.
            Assert.Equal(new[] { JobReportDetailStatus.success, JobReportDetailStatus.filter }, search.States);

            // Passed as its base type, the blob node must come back as PRTreeBlobDataNodeDto with
            // its nested records intact.
            PRTreeDataNodeDto node = RoundTrip<PRTreeDataNodeDto>(new PRTreeBlobDataNodeDto { PlanId = "p1", BackupedBlobRecords = new List<OutSideBlobInfoDto> { BlobRecord("C1", true) } });
            PRTreeBlobDataNodeDto blobNode = Assert.IsType<PRTreeBlobDataNodeDto>(node);
            Assert.Equal("p1", blobNode.PlanId);
            Assert.Equal("C1-name", blobNode.BackupedBlobRecords[0].internalConnector.PhysicalDeviceDto.Name);
            Assert.Equal(RegisterSitesResultState.Skipped, RoundTrip(RegisterSitesResultState.Skipped));
            // GetContract builds a WCF description from each service interface, and NotEmpty
            // requires at least one operation.
            Assert.All(new[] { typeof(IMMPlatformExecuterService), typeof(IAVMHostProfileValidateService) }, contract => Assert.NotEmpty(ContractDescription.GetContract(contract).Operations));
        }
    }
}
