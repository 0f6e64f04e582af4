/*
 * RestoreInfo bundles the inputs of one restore: the source logical device, the destination
 * physical device, the folders to restore, overwrite and spare-space settings, and optional
 * out-of-place details through BlobOOPInfo. PROutOfPlaceRestoreInfo is a base contract for
 * out-of-place targets. Its accepted subtypes are resolved at serialization time, and its
 * DestinationName always reads as empty and ignores assignment unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.Adonis.PlatformRecovery.Interface;
using RalmeNo.Adonis.PlatformRecovery.Media.DTO;
using RalmeNo.Adonis.PlatformRecovery.Restore.DTO;
namespace RalmeNo.Adonis.PlatformRecovery.BLOB.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class RestoreInfo
    {
        [DataMember]
        public Guid SessionId { get; set; }
        [DataMember]
        public LogicalDeviceDto SourceDevice { get; set; }
        [DataMember]
        public PhysicalDeviceDto DestinationDevice { get; set; }
        [DataMember]
        public List<FolderInfo> Files { get; set; }
        [DataMember]
        public bool ForceOverWrite { get; set; }
        [DataMember]
        public long SpareSpaceSize { get; set; }
        [DataMember]
        public RestoreOption RestoreOption { set; get; }
        [DataMember]
        public Guid IndexId { get; set; }
        [DataMember]
        public PRBlobRestoreItemDto Item { get; set; }
        [DataMember]
        public PRBlobOOPInfo BlobOOPInfo { get; set; }
        [DataMember]
        public string HostName { get; set; }
    }

    /// <summary>
    /// KnownType names GetKnownTypes, which DataContractSerializer calls to learn which derived
    /// types may appear where this type is declared.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    [KnownType("GetKnownTypes")]
    public class PROutOfPlaceRestoreInfo
    {
        /// <summary>
        /// Static and parameterless, as the KnownType method form requires; the list it returns
        /// comes entirely from AveKnownTypeContext for this type.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Type> GetKnownTypes()
        {
            return RalmeNo.GCommon.Contract.AveKnownTypeContext.GetKnonwTypes(typeof(PROutOfPlaceRestoreInfo));
        }

        /// <summary>
        /// Gets or sets the full path.
        /// </summary>
        /// <value>The full path.</value>
        [DataMember]
        public string FullPath { get; set; }

        /// <summary>
        /// Gets the name of the destination.
        /// </summary>
        /// <value>The name of the destination.</value>
        [DataMember]
        public virtual string DestinationName { get { return string.Empty; } set { } }
    }
}
