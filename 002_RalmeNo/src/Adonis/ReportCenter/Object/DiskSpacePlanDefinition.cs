/*
 * Describes one plan for disk space reporting: its id, name, integer Type, long DataSize and farm
 * name, plus the plan's job and cycle id pairs as JobIdAndCycleId entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class DiskSpacePlanDefinition
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public long DataSize { get; set; }

        [DataMember]
        public string FarmName { get; set; }

        [DataMember]
        public List<JobIdAndCycleId> JobIdAndCycleIds { get; set; }
    }
}
