using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    /// <summary>
    /// 备份运行命令卷模型
    /// </summary>
    [DataContract(Namespace = "http://platformrecovery.example/PlatformRecovery")]
    public sealed class PRVssRunCommandVolumeDto
    {
        /// <summary>
        /// 原始卷
        /// </summary>
        [DataMember]
        public string Volume { get; set; }

        /// <summary>
        /// 快照Id
        /// </summary>
        [DataMember]
        public Guid SnapshotId { get; set; }

        /// <summary>
        /// 快照提供程序Id
        /// </summary>
        [DataMember]
        public Guid ProviderId { get; set; }
    }
}
