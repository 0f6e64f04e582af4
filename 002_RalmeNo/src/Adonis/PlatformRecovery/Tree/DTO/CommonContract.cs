/*
 * Declares serializable data contracts for platform recovery results, connector entries, service
 * application hierarchies and tree-node messages. Nearly all of them are property bags. The only
 * behaviour is BackupResult's constructor defaults, RestoreResult.Add, which adds another result's
 * counters into this one, and ServiceApplicationObject's ordering by display name. The XML
 * namespace strings on the DataContract attributes, not the C# namespaces, qualify the serialized
 * element names, so editing those strings or renaming members changes the wire format.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    /// <summary>
    /// The contract namespace points at a different CLR namespace than the one this class lives in,
    /// so the serialized form carries that namespace rather than one derived from this class's
    /// location.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery")]
    public class ConnectorItem
    {
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.PlatformRecovery.Tree.DTO.ConnectorInfo ConnectorInfo { get; set; }
        /// <summary>
        /// With no Name given, the serialized element takes the property name exactly, lowercase
        /// "status" included.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.PlatformRecovery.Tree.DTO.BlobBackupStatus status { get; set; }
    }
}
namespace RalmeNo.Adonis.PlatformRecovery.Interface
{
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class RestoreInfoNA
    {
        [System.Runtime.Serialization.DataMember]
        public System.Guid SessionId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string SourcePath { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string DestinationPath { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.GCommon.Contract.Storage.Entity.PhysicalDeviceDto PhysicalDevice { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.GCommon.Contract.Storage.Entity.PhysicalDeviceDto DestinationPhysicalDevice { get; set; }
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<RalmeNo.GCommon.Contract.Storage.Entity.SystemProfileDto> FilerProfileList { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.PlatformRecovery.Interface.RestoreOption RestoreOption { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class BackupResult
    {
        [System.Runtime.Serialization.DataMember]
        public System.Guid RootFolderId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.IEnumerable<RalmeNo.Adonis.PlatformRecovery.Interface.FolderInfo> FileList { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int SuccessfulCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int FailedCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public long Length { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.PlatformRecovery.Interface.OperationStatus Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string InternalException { get; set; }
        [System.Runtime.Serialization.DataMember]
        public System.DateTime UpdateTime { get; set; }
        /// <summary>
        /// DataContractSerializer does not run constructors when deserializing, so these defaults
        /// only apply to instances built in code; a payload without FileList still yields null
        /// there.
        /// </summary>
        public BackupResult()
        {
            Status = RalmeNo.Adonis.PlatformRecovery.Interface.OperationStatus.None;
            FileList = new System.Collections.Generic.List<RalmeNo.Adonis.PlatformRecovery.Interface.FolderInfo>();
        }
    }
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class RestoreResult
    {
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.IEnumerable<RalmeNo.Adonis.PlatformRecovery.Interface.FolderInfo> FileList { get; set; }
        [System.Runtime.Serialization.DataMember]
        public long Length { get; set; }
        [System.Runtime.Serialization.DataMember]
        public long TotalCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public long SkippedFileCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public long SuccessfulFileCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public long FailedFileCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.PlatformRecovery.Interface.OperationStatus Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string InternalException { get; set; }
        /// <summary>
        /// Sums only the five counters, so merging 100 bytes into 50 gives a Length of 150.
        /// FileList, Status and InternalException on this instance stay untouched, and a null
        /// argument throws on the first access.
        /// </summary>
        public void Add(RalmeNo.Adonis.PlatformRecovery.Interface.RestoreResult result)
        {
            Length += result.Length;
            TotalCount += result.TotalCount;
            SkippedFileCount += result.SkippedFileCount;
            SuccessfulFileCount += result.SuccessfulFileCount;
            FailedFileCount += result.FailedFileCount;
        }
    }
}
namespace RalmeNo.Adonis.CentralAdmin
{
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.ralmeno.com")]
    public class ManageServiceApplicationsOperation : RalmeNo.Adonis.CentralAdmin.Object.CAOperation
    {
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<RalmeNo.Adonis.CentralAdmin.ServiceApplicationObject> ServiceApplications { get; set; }
    }
    /// <summary>
    /// Implementing IComparable lets List.Sort() with no comparer order siblings by DisplayName;
    /// Sort on one list does not reach the nested Children lists.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.ralmeno.com")]
    public class ServiceApplicationObject : System.IComparable<RalmeNo.Adonis.CentralAdmin.ServiceApplicationObject>
    {
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.CentralAdmin.ServiceApplicationObjectType ObjectType { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string DisplayName { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string TypeName { get; set; }
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<RalmeNo.Adonis.CentralAdmin.ServiceApplicationObject> Children { get; set; }
        public int CompareTo(RalmeNo.Adonis.CentralAdmin.ServiceApplicationObject other)
        {
            // Any instance sorts after a null entry.
            if (other == null)
            {
                return 1;
            }
            // Ordinal comparison is case-sensitive by code point, so "Zeta" sorts before "alpha".
            // A null DisplayName sorts before any non-null name, and two nulls compare equal.
            return string.Compare(DisplayName, other.DisplayName, System.StringComparison.Ordinal);
        }
    }
}
namespace RalmeNo.Adonis.CentralAdmin.Tree.Object
{
    public class CAProfileManagerTreeNodeDto : RalmeNo.GCommon.Contract.Tree.Object.AveTreeNodeDto<CAProfileManagerTreeNodeDto>
    {
        /// <summary>
        /// With EmitDefaultValue false, a null ProfileInfo is left out of the serialized output
        /// instead of being written as a nil element.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
        public RalmeNo.Adonis.CentralAdmin.Object.AdministratorProfileInfo ProfileInfo { get; set; }
    }
    /// <summary>
    /// With no Namespace given, the contract namespace defaults to the schemas.datacontract.org
    /// prefix plus this CLR namespace.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class CAUserTreeMessage
    {
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<RalmeNo.Adonis.CentralAdmin.Tree.Object.CAUserTreeNodeDto> NodeList { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.CentralAdmin.Tree.Object.CAUserTreeNodeDto Node { get; set; }
    }
    /// <summary>
    /// DataContract governs DataContractSerializer output, while XmlRoot only affects
    /// XmlSerializer, which writes the root element as CAUserTreeNode; the two attributes are
    /// independent, so each must be kept in step on its own.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    [System.Xml.Serialization.XmlRoot("CAUserTreeNode")]
    public class CAUserTreeNodeDto : RalmeNo.GCommon.Contract.Tree.Object.AveTreeNodeDto<CAUserTreeNodeDto>
    {
    }
    /// <summary>
    /// Like CAUserTreeMessage, this message carries both a list of nodes and a single node, but it
    /// also inherits whatever members AveTreeMessage contributes to the contract.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SecuritySearchTreeMessage : RalmeNo.GCommon.Contract.Tree.Object.AveTreeMessage
    {
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<RalmeNo.Adonis.CentralAdmin.Tree.Object.SecuritySearchTreeNodeDto> NodeList { get; set; }
        [System.Runtime.Serialization.DataMember]
        public RalmeNo.Adonis.CentralAdmin.Tree.Object.SecuritySearchTreeNodeDto Node { get; set; }
    }
}
