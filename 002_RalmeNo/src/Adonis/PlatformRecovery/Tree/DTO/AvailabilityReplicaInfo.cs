/*
 * AvailabilityReplicaInfo records the per-replica outcome of an availability group job: the
 * backup, archive, verify and index flags, the backup status and event details, and the snapshot
 * name. CanRestore and CanVerifyBackup are derived from these fields.
 */
using System;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.Job.Object;


namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public class AvailabilityReplicaInfo
    {
        [DataMember]
        public PRNAArchiveStatus ArchiveStatus { get; set; }

        [DataMember]
        public string BackupErrMsg { get; set; }

        [DataMember]
        public int BackupEventId { get; set; }

        [DataMember]
        public object[] BackupEventParameters { get; set; }

        [DataMember]
        public JobReportDetailStatus BackupStatus { get; set; }

        [DataMember]
        public bool IsArchiveBackup { get; set; }

        [DataMember]
        public bool IsBackup { get; set; }

        [DataMember]
        public bool IsBackupLog { get; set; }

        [DataMember]
        public bool IsGenerateIndexReplica { get; set; }

        [DataMember]
        public bool IsVerify { get; set; }

        [DataMember]
        public Guid ReplicaId { get; set; }

        [DataMember]
        public string ReplicaName { get; set; }

        [DataMember]
        public int BackupPriority { get; set; }

        [DataMember]
        public string SnapshotName { get; set; }

        [DataMember]
        public PRNAVerifyStatus VerifyStatus { get; set; }

        /// <summary>
        /// Sets archive and verify status to NonSupport and the event id to -1 rather than 0;
        /// DataContractSerializer skips constructors, so deserialized instances get their values
        /// from the payload only.
        /// </summary>
        public AvailabilityReplicaInfo()
        {
            this.ArchiveStatus = PRNAArchiveStatus.NonSupport;
            this.VerifyStatus = PRNAVerifyStatus.NonSupport;
            this.BackupEventId = -1;
        }

        /// <summary>
        /// Needs all three: the replica was backed up, its status is Success, and a snapshot name
        /// exists; an empty name alone makes it false.
        /// </summary>
        public bool CanRestore
        {
            get
            {
                if (this.IsBackup && this.BackupStatus == JobReportDetailStatus.Success
                    && !string.IsNullOrEmpty(this.SnapshotName))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// A restorable replica stays verifiable until VerifyStatus becomes VerifySucceed; for
        /// example, a restorable replica with VerifyStatus NonSupport gives true.
        /// </summary>
        public bool CanVerifyBackup
        {
            get
            {
                if (this.CanRestore && this.VerifyStatus != PRNAVerifyStatus.VerifySucceed)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
