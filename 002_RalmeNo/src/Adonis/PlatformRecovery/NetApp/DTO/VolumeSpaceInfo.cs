using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    /// <summary>
    /// Volume空间信息Dto
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class VolumeSpaceInfo
    {
        /// <summary>
        /// 画面显示的该volume的totalSize
        /// </summary>
        [DataMember]
        public long TotalSize { get; set; }

        /// <summary>
        /// 画面显示的该volume的availableSize
        /// </summary>
        [DataMember]
        public long AvailableSize { get; set; }

        /// <summary>
        /// 目录大小
        /// </summary>
        [DataMember]
        public long DirectorySize { get; set; }
    }
}
