/*
 * Describes a mirror destination: the filer or vserver, the volume, the volume location and the
 * cluster, all as strings.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class SnapMirrorInfo
    {
        [DataMember]
        public string DesFilerOrVServer { get; set; }

        [DataMember]
        public string DesVolume { get; set; }

        [DataMember]
        public string DesSnapMirrorVolumeLocation { get; set; }

        [DataMember]
        public string DesCluster { get; set; }
    }
}
