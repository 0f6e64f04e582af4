/*
 * Data contracts for service and agent queries: a service group with its agents, a service with
 * its job ids, a service with job ids grouped under int keys, and the result of checking where an
 * agent group is referenced, which lists the referring profiles and account groups.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ServiceGroupAndAgentDto
    {
        [DataMember]
        public ServiceGroupDto ServiceGroupDto { get; set; }

        [DataMember]
        public List<ServiceDto> Agents { get; set; }
    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ServiceAndJobIdsResultDto
    {
        /// <summary>
        /// DataMember without a Name uses the property name, so serviceId and jobIds appear in
        /// lower-case camel case on the wire as well.
        /// </summary>
        [DataMember]
        public string serviceId { get; set; }

        [DataMember]
        public List<string> jobIds { get; set; }
    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ServicePlanCategoryAndJobIdsResultDto
    {
        [DataMember]
        public string serviceId { get; set; }

        /// <summary>
        /// Each int key maps to a list of job id strings for this service.
        /// </summary>
        [DataMember]
        public Dictionary<int, List<string>> planCategoryAndJobIdsDic { get; set; }
    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ValidateAgentGroupResultDto
    {
        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public string AgentGroupId { get; set; }

        /// <summary>
        /// Each entry names one profile and account group that refer to AgentGroupId, with the user
        /// info and a tenant-group flag. The Referance spelling is also the serialized name.
        /// </summary>
        [DataMember]
        public List<ReferanceDto> Referance { get; set; }
    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ReferanceDto
    {
        [DataMember]
        public string ProfileName { get; set; }

        [DataMember]
        public string AccountGroupId { get; set; }

        [DataMember]
        public ObjectInfoDto UserInfo { get; set; }

        [DataMember]
        public string AccountGroupName { get; set; }

        [DataMember]
        public bool IsTenantGroup { get; set; }
    }
}
