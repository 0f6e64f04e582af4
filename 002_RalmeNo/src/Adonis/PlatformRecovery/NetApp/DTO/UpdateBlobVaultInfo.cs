/*
 * Reports a blob vault update for one real volume and snapshot. It lists the CIFS mount points
 * involved and reuses UpdateMirrorVaultDetail for per-relationship results beside an overall
 * integer Result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class UpdateBlobVaultInfo
    {
        /// <summary>
        /// 真正的Volume名
        /// </summary>
        [DataMember]
        public string RealVolumeName { get; set; }

        [DataMember]
        public string SnapshotName { get; set; }

        [DataMember]
        public List<CifsInfoForMountPoint> CifsMountPointList { get; set; }

        [DataMember]
        public int Result { get; set; }

        [DataMember]
        public List<UpdateMirrorVaultDetail> Detail { get; set; }
    }
}
