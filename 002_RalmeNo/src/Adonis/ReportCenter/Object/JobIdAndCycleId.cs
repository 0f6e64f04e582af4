/*
 * Pairs a job id with a cycle id, both strings, as listed by DiskSpacePlanDefinition.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class JobIdAndCycleId
    {
        [DataMember]
        public string JobId { get; set; }

        [DataMember]
        public string CycleId { get; set; }
    }
}
