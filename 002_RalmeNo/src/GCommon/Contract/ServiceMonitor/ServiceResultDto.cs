/*
 * A data contract that reports one service's outcome: service id, service name, a name, a
 * ServiceType, an error message and an AgentControlOperations value. AgentControlOperations comes
 * from the ControlPanel.Object namespace.
 */
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.ServiceMonitor
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class ServiceResultDto
    {
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ServiceType ServiceType { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public AgentControlOperations Operation { get; set; }
    }
}
