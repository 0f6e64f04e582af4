using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO {
    /// <summary>
    /// CIFS挂载点信息Dto
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class CifsInfoForMountPoint {
        /// <summary>
        /// Share Name
        /// </summary>
        [DataMember]
        public string ShareName { get; set; }

        /// <summary>
        /// Location
        /// </summary>
        [DataMember]
        public string Location { get; set; }
    }
}
