/*
 * Declares the WCF contract a caller uses to drive an executer service: a start notice and a start
 * check, blob restores, CIFS share and vault setup, mirror and vault updates for volumes, LUNs and
 * mount points, bulk snapshot backup, delete and check, space and name lookups, and status
 * getters. Every operation except SendExecuterServiceStartedMessage is request-reply. All
 * arguments and results are serialized across the channel, so the DTO types from the imported
 * namespaces are part of the wire contract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.Adonis.PlatformRecovery.BLOB.DTO;
using RalmeNo.Adonis.PlatformRecovery.NetApp.DTO;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.Adonis.PlatformRecovery.Interface
{
    /// <summary>
    /// With no Name or Namespace set, the contract takes the interface name and the WCF default
    /// namespace, so renaming the interface changes what clients bind to.
    /// </summary>
    [ServiceContract]
    public interface IMMPlatformExecuterService
    {
        /// <summary>
        /// One-way: the sender returns once the message is sent and gets neither a reply nor a
        /// fault, so a failure while handling it never reaches the caller; WCF requires such
        /// operations to return void.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SendExecuterServiceStartedMessage(bool isStartedSuccess);

        /// <summary>
        /// Unlike the one-way message above, this returns a value, so it is how a caller of this
        /// contract reads the start state.
        /// </summary>
        [OperationContract]
        bool IsExecuterServiceStarted();

        /// <summary>
        /// Request-reply: the caller blocks until the service answers or the binding's timeout
        /// expires, and an exception in the service reaches the caller as a fault.
        /// </summary>
        [OperationContract]
        string RestoreBlobWithSnapshotBySnapvault(RestoreInfoNA restoreInfo);

        /// <summary>
        /// Takes the same argument type as the method above; WCF names an operation after its
        /// method unless Name is set, so operation names here must stay distinct.
        /// </summary>
        [OperationContract]
        string RestoreBlobWithSnapshotBySnapvaultOOP(RestoreInfoNA restoreInfo);

        /// <summary>
        /// Parameter names become element names in the request message, so renaming any of them
        /// breaks clients built against the old contract; dictionaries travel as key-value
        /// collections.
        /// </summary>
        [OperationContract]
        List<CifsSecSnapVaultInfo> AddCifsOnSecSnapVault(Dictionary<string, PhysicalDeviceDto> cifsDevice, List<SystemProfileDto> filerProfileList, Dictionary<string, List<PRStorageVolumeDestinationInfo>> blobVaultDestinationInfos);

        [OperationContract]
        string AddNaNcCifsShareForBLOB(SystemProfileDto systemProfile, string shareName, string cifsSharePath,string targetFilerOrVserverName);

        [OperationContract]
        string BreakSnapMirrorRelationship(bool isSpecialCluster, string destinationSnapmirrorVolumeLocation, string targetVolumeName,string targetFilerOrVserverName, SystemProfileDto systemProfile);

        [OperationContract]
        string ClearTempFarmForBLOB(bool isClearCIFS, string volumeOrCIFSName, string storageSystemName, SystemProfileDto systemProfile);


        [OperationContract]
        string FlexCloneVolumeForBLOB(string targetInfo, SystemProfileDto systemProfile);

        [OperationContract]
        string GetNaNcSnapMirror(bool isSpecialCluster, string sourceVolumePath, SystemProfileDto sourceProfile);

        [OperationContract]
        string GetSourceVolumePath(string sourceVolumePath, SystemProfileDto sourceProfile);

        /// <summary>
        /// Accepts the List&lt;CifsSecSnapVaultInfo&gt; that AddCifsOnSecSnapVault returns, so that
        /// result can be passed back here together with the profile list.
        /// </summary>
        [OperationContract]
        int RemoveCifsOnSecSnapVault(List<CifsSecSnapVaultInfo> secSnapVaultS, List<SystemProfileDto> filerProfileList);

        [OperationContract]
        VolumeSpaceInfo GetVolumeSpaceInfo(PhysicalDeviceDto physicalDevice, string destPath, string sourcePath);

        [OperationContract]
        long GetCifsPathSpace(PhysicalDeviceDto physicalDevice, string cifsPath);

        /// <summary>
        /// Adds a destinationDevice to the arguments of GetVolumeSpaceInfo and returns the same
        /// VolumeSpaceInfo type.
        /// </summary>
        [OperationContract]
        VolumeSpaceInfo GetVolumeSpaceInfoOOP(PhysicalDeviceDto physicalDevice, PhysicalDeviceDto destinationDevice, string destPath, string sourcePath);

        [OperationContract]
        string GetVolumeNameByShareNameByDevice(PhysicalDeviceDto physicalDevice, string shareName);
        [OperationContract]
        string GetVserverNameByCifsDevice(SystemProfileDto filerProfile, string shareName, PhysicalDeviceDto physicalDevice);

        #region Bulk methods for VMDK

        /// <summary>
        /// Each bulk method returns a list of the same DTO type it takes in, so results come back
        /// as those item objects.
        /// </summary>
        [OperationContract]
        List<VolumeBlobBackupInfo> BulkBackupBlobWithSnapshot(SystemProfileDto filerProfile, List<VolumeBlobBackupInfo> volumesInfo, string jobId, string snapMirrorLabel);

        [OperationContract]
        List<UpdateBlobMirrorInfo> BulkUpdateBlobSnapMirror(SystemProfileDto filerProfile, List<UpdateBlobMirrorInfo> mirrorsInfo, List<SystemProfileDto> filerProfileList);

        [OperationContract]
        List<UpdateBlobVaultInfo> BulkUpdateBlobSnapVault(SystemProfileDto filerProfile, List<UpdateBlobVaultInfo> vaultsInfo, List<SystemProfileDto> filerProfileList);

        [OperationContract]
        List<DeleteSnapshotInfo> BulkDeleteBlobSnapshot(SystemProfileDto filerProfile, List<DeleteSnapshotInfo> snapshotsToDelete);

        /// <summary>
        /// Adds jobId and filerProfileList to the arguments of BulkDeleteBlobSnapshot;
        /// BulkCheckBlobRemoteSnapshot does the same for BulkCheckBlobSnapshot.
        /// </summary>
        [OperationContract]
        List<DeleteSnapshotInfo> BulkDeleteBlobRemoteSnapshot(string jobId, SystemProfileDto filerProfile, List<DeleteSnapshotInfo> snapshotsToDelete, List<SystemProfileDto> filerProfileList);

        [OperationContract]
        List<DeleteSnapshotInfo> BulkCheckBlobSnapshot(SystemProfileDto filerProfile, List<DeleteSnapshotInfo> snapshotsToCheck);


        [OperationContract]
        List<DeleteSnapshotInfo> BulkCheckBlobRemoteSnapshot(string jobId, SystemProfileDto filerProfile, List<DeleteSnapshotInfo> snapshotsToCheck, List<SystemProfileDto> filerProfileList);
        #endregion

        #region Bulk methods for SQL

        /// <summary>
        /// Takes no arguments, as do GetInternalException and GetUpdateTime, so which operation
        /// they describe is decided on the service side.
        /// </summary>
        [OperationContract]
        bool IsOperationCompleted();

        [OperationContract]
        string GetInternalException();

        [OperationContract]
        DateTime GetUpdateTime();

        /// <summary>
        /// Unlike the argument-free status calls above, this one is keyed by a session id.
        /// </summary>
        [OperationContract]
        RestoreResult GetRestoreResult(Guid sessionId);

        [OperationContract]
        string GetCIFSInfoByPhysicalDevice(PhysicalDeviceDto mPhysicalDevice);

        [OperationContract]
        string GetVolumeInfo(SystemProfileDto systemProfile, string volumeName);

        [OperationContract]
        string GetStorageSystemListFromMedia(SystemProfileDto oneProfile);

        [OperationContract]        
        List<UpdateMirrorVaultDetail> UpdateLunSnapMirror(string jobId, string mountPoint);

        [OperationContract]       
        string BackupLun(string jobId, string lunName, string snapShotName);

        [OperationContract]
        List<UpdateMirrorVaultDetail> UpdateLunSnapVault(string jobId, string mountPoint, string snapShotName);

        [OperationContract]
        List<UpdateMirrorVaultDetail> UpdateSnapMirrorByMountPoint(string shareName,string location, SystemProfileDto filerProfile,
            List<SystemProfileDto> filerProfileList);

        [OperationContract]
        List<UpdateMirrorVaultDetail> UpdateSnapVaultByEnsureSnapshot(string volumeName, string primarySnapshot,
            SystemProfileDto filerProfile, List<SystemProfileDto> filerProfileList,
            List<CifsInfoForMountPoint> cifsInfoForMountPoint, string snapmirrorlabel, bool ensurePriSnapshot);

        /// <summary>
        /// List form of UpdateLunSnapMirror: many mount points in one call, with the same result
        /// type.
        /// </summary>
        [OperationContract]
        List<UpdateMirrorVaultDetail> BulkUpdateLunSnapMirror(string jobId, List<string> mountPoints);

        [OperationContract]
        List<UpdateMirrorVaultDetail> BulkUpdateLunSnapVault(string jobId, List<string> mountPoints, string snapshotNameFormat);

        /// <summary>
        /// A bool result carries no reason for a failure.
        /// </summary>
        [OperationContract]
        bool DeleteSnapshotByDevice(PhysicalDeviceDto physicalDevice, string snapshotName, string shareName);

        [OperationContract]
        bool CheckVolumeSnapshotByDevice(PhysicalDeviceDto physicalDevice, string snapshotName, string shareName);

        /// <summary>
        /// Takes the same argument types as UpdateSnapVaultByEnsureSnapshot, minus its
        /// snapmirrorlabel and ensurePriSnapshot parameters.
        /// </summary>
        [OperationContract]
        List<UpdateMirrorVaultDetail> UpdateSnapVaultByPriSnapshot(string realVolName, string snapshotToUpdate,
            SystemProfileDto profile, List<SystemProfileDto> systemProfiles, List<CifsInfoForMountPoint> list);

        /// <summary>
        /// Works on a LogicalDeviceDto rather than a SystemProfileDto, with an
        /// isDeleteRemoteSnapshot flag alongside the jobId and filerProfileList.
        /// </summary>
        [OperationContract]
        List<DeleteSnapshotInfo> BulkDeleteDeviceSnapshot(string jobId, LogicalDeviceDto logicalDevice,
            List<DeleteSnapshotInfo> snapshotsToDelete, bool isDeleteRemoteSnapshot,
            List<SystemProfileDto> filerProfileList);

        [OperationContract]
        List<DeleteSnapshotInfo> BulkDeleteVaultIndexSnapshot(SystemProfileDto filerProfile,
            List<DeleteSnapshotInfo> snapshotsToDelete);
        #endregion


    }
}
