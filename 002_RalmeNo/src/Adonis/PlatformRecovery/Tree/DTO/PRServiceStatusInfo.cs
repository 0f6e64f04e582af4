/*
 * Reports one service's state as text: instance, service and type names, and a status string. The
 * server it runs on is a nested PRServerInfo, written as nil when null.
 */
using System;
using System.Runtime.Serialization;


namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRServiceStatusInfo
    {
        [DataMember]
        public string InstanceName { get; set; }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public string ServiceTypeName { get; set; }

        [DataMember]
        public string ServiceStatus { get; set; }

        [DataMember]
        public PRServerInfo RunOnServer { get; set; }
    }
}
