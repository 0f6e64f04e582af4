/*
 * Declares a memberless job detail contract and the job detail search contract, whose every
 * property is serialized as a data member.
 */
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.Job.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class JobDetailDto
    {
    }

    /// <summary>
    /// The criteria of a job detail search.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class JobDetailSearchDto
    {
        [DataMember]
        public string CommonSearch { get; set; }

        [DataMember]
        public JobReportDetailEntityType[] EntityTypes { get; set; }

        /// <summary>
        /// Skip and Take are plain ints, so one left off a message deserializes as 0.
        /// </summary>
        [DataMember]
        public int Skip { get; set; }

        /// <summary>
        /// In JobReportDetailStatus, Success and success share one value, so either name selects
        /// the same state.
        /// </summary>
        [DataMember]
        public JobReportDetailStatus[] States { get; set; }

        [DataMember]
        public int Take { get; set; }

        [DataMember]
        public string Job { get; set; }

        [DataMember]
        public string TimeZoneId { get; set; }

        [DataMember]
        public int SearchType { get; set; }

        [DataMember]
        public int ZoneType { get; set; }

        [DataMember]
        public string CurrentLogonUserId { get; set; }

        [DataMember]
        public SearchDetailDataSourceType DataSource { get; set; }
    }
}
