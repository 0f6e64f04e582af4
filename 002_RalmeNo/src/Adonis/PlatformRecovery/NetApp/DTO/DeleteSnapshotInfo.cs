/*
 * Carries the result of deleting one snapshot, keyed by share name and location: whether it
 * existed, error text, a DeleteSnapshotStatus, a SnapshotRetentionStatus, and vault destination,
 * server and volume names. Succeed is marked obsolete but still carries DataMember, so it stays on
 * the wire while code reads DeleteSnapshotState instead.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.Adonis.PlatformRecovery.Multiple.DTO;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class DeleteSnapshotInfo
    {
        [DataMember]
        public string ShareName { get; set; }

        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// Snapshot Name
        /// </summary>
        [DataMember]
        public string SnapshotName { get; set; }

        /// <summary>
        /// If Succeed
        /// </summary>
        [DataMember]
        [System.Obsolete("使用DeleteSnapshotState替代")]
        public bool Succeed { get; set; }

        /// <summary>
        /// If Succeed find des 
        /// </summary>
        [DataMember]
        public bool IsFoundDesSucceed { get; set; }

        /// <summary>
        /// Snapshot是否存在
        /// </summary>
        [DataMember]
        public bool Exist { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        [DataMember]
        public string Error { get; set; }

        /// <summary>
        /// Delete SnapShot状态
        /// </summary>
        [DataMember]
        public DeleteSnapshotStatus DeleteSnapshotState { get; set; }

        /// <summary>
        /// 删除vault上的snapshot结果
        /// </summary>
        [DataMember]
        public SnapshotRetentionStatus DeleteResult { get; set; }

        /// <summary>
        /// Nothing here initialises this list, so it is null until a caller fills it, and readers
        /// should check for null before iterating.
        /// </summary>
        [DataMember]
        public List<PRStorageVolumeDestinationInfo> VaultDestinationInfos { get; set; }

        [DataMember]
        public string VaultVserver { get; set; }

        [DataMember]
        public string VaultVolumeName { get; set; }
    }
}
