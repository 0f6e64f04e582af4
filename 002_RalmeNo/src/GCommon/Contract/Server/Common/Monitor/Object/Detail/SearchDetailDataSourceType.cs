using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    /// <summary>
    /// JobReport is zero, so a default value selects the job report rather than either reporting
    /// table.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum SearchDetailDataSourceType
    {
        /// <summary>
        /// Represents that the detail data source type is job report.
        /// </summary>
        [EnumMember]
        JobReport,

        /// <summary>
        /// Represents that the detail data source type is reporting database table.
        /// </summary>
        [EnumMember]
        ReportingDb,

        /// <summary>
        /// Represents that the detail data source type is reporting report table.
        /// </summary>
        [EnumMember]
        ReportingReport
    }
}
