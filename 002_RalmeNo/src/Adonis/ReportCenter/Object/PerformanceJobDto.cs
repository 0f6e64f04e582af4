/*
 * Extends BaseJobDto with the job's sub-jobs and a media name, and sends both as extra data
 * members for performance reporting.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class PerformanceJobDto : BaseJobDto
    {
        [DataMember]
        public List<SubJobDto> SubJobs { get; set; }

        [DataMember]
        public string MediaName { get; set; }
    }
}
