/*
 * Result types for usage checks. ValidateAgentResultDto lists the profile names in a module that
 * relate to an agent id. ValidateUsedProfileResult names a profile together with the module and
 * the reference names that use it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    public class ValidateAgentResultDto
    {
        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public string AgentId { get; set; }

        [DataMember]
        public List<string> ProfileNames { get; set; }

        /// <summary>
        /// Starts ProfileNames as an empty list, so names can be added to a new instance without a
        /// null check.
        /// </summary>
        public ValidateAgentResultDto()
        {
            ProfileNames = new List<string>();
        }
    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ValidateUsedProfileResult
    {
        [DataMember]
        public RalmeNo.GCommon.Contract.CentralAdmin.Object.NameAndIdDto UsedProfile { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public List<string> Reference { get; set; } 
    }
}
