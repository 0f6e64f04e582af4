/*
 * Data contracts passed between Platform Recovery components. BackupInfo collects what one backup
 * run needs: the device and destination path, session and job identifiers, snapshot options and
 * compression. CifsSecSnapVaultInfo groups the filer, vFiler, vserver and share names that locate
 * one CIFS path. Both are plain property bags with no behaviour, so any checks on their values
 * happen in the code that fills or reads them.
 */
using RalmeNo.Adonis.PlatformRecovery.Tree.DTO;
using RalmeNo.GCommon.Contract.Storage.Entity;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.Adonis.PlatformRecovery.Interface;
using RalmeNo.Adonis.PlatformRecovery.NetApp.DTO;

using System.Collections.Concurrent;

namespace RalmeNo.Adonis.PlatformRecovery.BLOB.DTO
{
    /// <summary>
    /// Every property is a DataMember without EmitDefaultValue, so a null reference member is
    /// written as nil rather than left out.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class BackupInfo
    {
        [DataMember]
        public LogicalDeviceDto BackupDevice { get; set; }
        [DataMember]
        public string DestinationPath { get; set; }
        [DataMember]
        public ConnectorInfo ConnectorInfo { get; set; }
        [DataMember]
        public IEnumerable<FolderInfo> Files { get; set; }
        [DataMember]
        public bool IsDeferSnapshot { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public Guid SessionId { get; set; }
        [DataMember]
        public Guid SouceSiteCollectionId { get; set; }
        [DataMember]
        public VssBlobArgs Args { get; set; }
        /// <summary>
        /// Nullable, so a missing last backup time stays distinct from a value of zero.
        /// </summary>
        [DataMember]
        public long? LastBackupTime { get; set; }
        [DataMember]
        public bool IsBackupAtControl { get; set; }

        [DataMember]
        public Dictionary<string, PhysicalDeviceDto> ExtenderSnapshotPhysicalDevices { get; set; }
        [DataMember]
        public string HostName { get; set; }

        //CompressionType
        [DataMember]
        public CompressionType CompressionType { get; set; }


    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class CifsSecSnapVaultInfo
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string SecPath { get; set; }
        [DataMember]
        public string FilerName { get; set; }
        [DataMember]
        public string VFilerName { get; set; }
        [DataMember]
        public string VserverName { get; set; }
        [DataMember]
        public string CifsShareName { get; set; }
    }
}
