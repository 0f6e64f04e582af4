/*
 * Pairs the ServiceDto held in SQLAgent with a staging policy and a mount point string, so all
 * three travel together as one data contract.
 */
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.Adonis.PlatformRecovery.Common.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class PRAgentAndStagingMappingDto
    {
        [DataMember]
        public ServiceDto SQLAgent { get; set; }

        [DataMember]
        public PRStagingPolicyDto StagingPolicyDto { get; set; }

        [DataMember]
        public string AssignMountPoint { get; set; }
    }
}
