using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    /// <summary>
    /// Members are optional on the wire: a missing flag deserializes as false and a missing string
    /// as null. None of the Ids are validated here.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class VssBlobArgs
    {
        /// <summary>
        /// 是否通过VSS快照
        /// </summary>
        [DataMember]
        public bool IsViaVSS { get; set; }

        /// <summary>
        /// 快照是否使用快照预留
        /// </summary>
        [DataMember]
        public bool IsPersistentSnapshot { get; set; }

        /// <summary>
        /// 是否是按照snapshot还是stream备份
        /// </summary>
        [DataMember]
        public bool IsDeferSnapshot { get; set; }

        /// <summary>
        /// SQL下的PlanId
        /// </summary>
        [DataMember]
        public string PlanId { get; set; }

        /// <summary>
        /// JobId
        /// </summary>
        [DataMember]
        public string JobId { get; set; }

        /// <summary>
        /// Agent的 Profile ID
        /// </summary>
        [DataMember]
        public string AgentId { get; set; }

        /// <summary>
        /// Agent Name
        /// </summary>
        [DataMember]
        public string AgentName { get; set; }
    }
}
