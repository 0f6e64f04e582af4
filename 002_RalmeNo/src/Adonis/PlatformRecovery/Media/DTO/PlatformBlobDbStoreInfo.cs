/*
 * PlatformBlobDBStoreInfo describes where one platform BLOB index is kept and what produced it:
 * the index name, platform and product version, cache location, logical device, and the backup
 * job, farm and plan.
 */
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Media.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.Adonis.PlatformRecovery.Media.DTO
{
    [DataContract(Namespace="http://www.ralmeno.com")]
    public class PlatformBlobDBStoreInfo
    {
        [DataMember]
        public string IndexName { get; set; }
        [DataMember]
        public string StorageInfoExtension { get; set; }
        [DataMember]
        public PlatformType PlatformType { get; set; }
        [DataMember]
        public ProductVersion ProductVersion { get; set; }
        [DataMember]
        public CacheSettingDto CacheLocation { get; set; }
        [DataMember]
        public LogicalDeviceDto LogicalDevice { get; set; }
        [DataMember]
        public string BackupJobId { get; set; }
        [DataMember]
        public string FarmName { get; set; }
        [DataMember]
        public string BackupPlanId { get; set; }
        [DataMember]
        public bool IsCopy { get; set; }

        /// <summary>
        /// Builds a one-line summary for logs. CacheLocation and LogicalDevice appear through their
        /// own ToString, and a null member prints as an empty slot, e.g. "Index Name: idx1, Backup
        /// Job Id: , ...".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Index Name: {0}, Backup Job Id: {1}, Cache Location: {2}, Logical Device: {3}"
                , IndexName, BackupJobId, CacheLocation, LogicalDevice);
        }
    }
}
