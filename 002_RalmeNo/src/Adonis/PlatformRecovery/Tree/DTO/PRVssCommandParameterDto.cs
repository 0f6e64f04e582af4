using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    /// <summary>
    /// 备份请求单元
    /// </summary>
    [DataContract(Namespace = "http://platformrecovery.example/PlatformRecovery")]
    public sealed class PRVssCommandParameterDto
    {
        /// <summary>
        /// 卷列表
        /// </summary>
        [DataMember]
        public List<PRVssRunCommandVolumeDto> SnapshotInfo { get; set; }

        /// <summary>
        /// 快照卷类型
        /// </summary>
        [DataMember]
        public int SnapshotContext { get; set; }

        /// <summary>
        /// vss子项类型
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// 备份文件名
        /// </summary>
        [DataMember]
        public string BackupDocumentPath { get; set; }
    }
}
