/*
 * Records one volume backup: the vserver and volume backed up, the snapshot used and an error
 * string. All four are string data members, so an unset Error is sent as null.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class VolumeBlobBackupInfo
    {
        /// <summary>
        /// Vserver Name
        /// </summary>
        [DataMember]
        public string VserverName { get; set; }

        /// <summary>
        /// 备份的volume名字
        /// </summary>
        [DataMember]
        public string VolumeName { get; set; }

        /// <summary>
        /// 备份快照
        /// </summary>
        [DataMember]
        public string SnapshotName { get; set; }

        /// <summary>
        /// 错误
        /// </summary>
        [DataMember]
        public string Error { get; set; }
    }
}
