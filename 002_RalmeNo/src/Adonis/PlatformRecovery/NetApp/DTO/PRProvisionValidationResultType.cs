/*
 * Result codes of a provisioning validation, carried by data contract; Unknown is 0 and Passed is
 * 1.
 */
namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://www.ralmeno.com/PlatformRecovery")]
    public enum PRProvisionValidationResultType
    {
        /// <summary>
        /// Values are implicit, so inserting a member mid-list shifts every later integer,
        /// VolumeNameConflict moving from 21, for code that casts or stores them as numbers; the
        /// data contract itself writes member names.
        /// </summary>
        [EnumMember]
        Unknown,
        [EnumMember]
        Passed,
        [EnumMember]
        WFAURLNotFound,
        [EnumMember]
        WFAWorkflowNotFound,
        [EnumMember]
        WFAWorkflowVersionNotMatched,
        [EnumMember]
        WFAProfileNotAvailable,
        [EnumMember]
        SystemProfileNotAvailable,
        [EnumMember]
        VFilerOrServerNotCorrect,
        [EnumMember]
        AggregateNotFound,
        [EnumMember]
        SpaceNotEnough,
        [EnumMember]
        NoTest,
        [EnumMember]
        MountPointBeingUsed,
        [EnumMember]
        MountPointInvalid,
        [EnumMember]
        VolumeExisted,
        [EnumMember]
        StorageSystemTypeNotMatched,
        [EnumMember]
        IscsiServiceNotStarted,
        [EnumMember]
        FCIgroupNotCreated,
        [EnumMember]
        OneVolumeLUNsMountToSameLUN,
        [EnumMember]
        DifferentVolumeLUNsMountToSameLUN,
        [EnumMember]
        CIFSShareExisted,
        [EnumMember]
        StorageSystemMajorVersionNotMatched,
        [EnumMember]
        VolumeNameConflict
    }
}
