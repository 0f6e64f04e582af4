/*
 * Represents one backup data node in the recovery tree by extending AveTreeNodeDto. It adds plan
 * and job ids, backup times and sizes, index, mapping, verification and archive states, security
 * and compression settings, and version details. The constructor seeds node type, data location,
 * index level and both extra-info objects. UtcStartTime and UtcEndTime turn the stored time
 * strings into UTC values and are not serialized themselves.
 */
using RalmeNo.Adonis.PlatformRecovery.BLOB.DTO;
using RalmeNo.GCommon.Contract;
using RalmeNo.GCommon.Contract.Media.Object;
using RalmeNo.GCommon.Contract.Tree.Object;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(IsReference = true, Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    [KnownType("GetKnownTypes")]
    public class PRTreeDataNodeDto : AveTreeNodeDto<PRTreeDataNodeDto>
    {
        /// <summary>
        /// The serializer calls this through the class's KnownType attribute, so it must stay
        /// static and parameterless. AveKnownTypeContext supplies the type list for this class.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypes()
        {
            return AveKnownTypeContext.GetKnonwTypes(typeof(PRTreeDataNodeDto));
        }

        [DataMember(EmitDefaultValue = false)]
        public string PlanId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string JobId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ClassName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DBCertificateName { get; set; }

        /// <summary>
        /// Times are stored as strings, and UtcStartTime and UtcEndTime parse them. Text that
        /// DateTime.TryParse rejects under the current culture makes those properties return
        /// DateTime.MinValue.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string BackupStartedTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string BackupCompletedTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Error { get; set; }

        /// <summary>
        /// EmitDefaultValue is off, so if this holds the enum's zero value it is left out of the
        /// output and read back as zero, not as the constructor's value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PRNodeTypeId TypeId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRIndexStatus IndexStatus { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRBackupLevel IndexLevel { get; set; }

        /// <summary>
        /// 是否索引映射
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PRMappingStatus MappingStatus { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRVssDataLocation DataRealLocation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRTreeNodeDto Parent { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public long BackupSize { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public long IndexFileSize { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Agent { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Server { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRBackupMethod BackupMethod { get; set; }

        //[0002449]Edit the position for backup node.
        [DataMember(EmitDefaultValue = false)]
        public long Weight { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DataSecurity DataSecurity { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CompressionType CompressionType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PRNodeExtraInfo ExtraInfo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string InstanceVersion { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DBVersion { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ActiveClusterNode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRWFENodeExtraInfo WFEExtraInfo { get; set; }

        //node verification status
        [DataMember(EmitDefaultValue = false)]
        public PRNAVerifyStatus VerifyStatus { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PRNAArchiveStatus ArchiveStatus { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SnapInfoSnapshot { get; set; }

        /// <summary>
        /// The data-contract serializer does not run this constructor when reading an instance, so
        /// these defaults apply only to nodes built in code. A deserialized node keeps what was
        /// sent, and omitted members stay null or zero, ExtraInfo and WFEExtraInfo included.
        /// </summary>
        public PRTreeDataNodeDto()
        {
            TypeId = PRNodeTypeId.DataNode;
            DataRealLocation = PRVssDataLocation.OnMedia;
            ExtraInfo = new PRNodeExtraInfo();
            WFEExtraInfo = new PRWFENodeExtraInfo();
            IndexLevel = PRBackupLevel.Database;
        }


        [DataMember(EmitDefaultValue = false)]
        public PRBackupType BackupType { get; set; }

        /// <summary>
        /// Computed on each read. A null, empty or unparsable string gives DateTime.MinValue. A
        /// string with no offset parses as Unspecified, and ToUniversalTime treats it as local: on
        /// a UTC+8 machine, 08:00 becomes 00:00 UTC.
        /// </summary>
        public DateTime UtcStartTime
        {
            get
            {
                DateTime utcStartTime = DateTime.MinValue;
                if (!string.IsNullOrEmpty(BackupStartedTime))
                {
                    utcStartTime = DateTime.TryParse(BackupStartedTime, out utcStartTime) ? utcStartTime.ToUniversalTime() : DateTime.MinValue;
                }
                return utcStartTime;
            }
        }

        /// <summary>
        /// Works like UtcStartTime but reads BackupCompletedTime. Either value may be MinValue, so
        /// check both before taking a duration.
        /// </summary>
        public DateTime UtcEndTime
        {
            get
            {
                DateTime utcEndTime = DateTime.MinValue;
                if (!string.IsNullOrEmpty(BackupCompletedTime))
                {
                    utcEndTime = DateTime.TryParse(BackupCompletedTime, out utcEndTime) ? utcEndTime.ToUniversalTime() : DateTime.MinValue;
                }
                return utcEndTime;
            }
        }
    }
}
