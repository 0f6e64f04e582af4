/*
 * A data contract for one job error record, tied to a sub job and a mapping id. It carries a type,
 * three long time fields, a count and a sync state.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class JobError
    {
        [DataMember]
        public int Type { get; set; }
        [DataMember]
        public string SubJobId { get; set; }
        /// <summary>
        /// Date, HourDateTime and DelayTime are plain longs whose units are not fixed here, so the
        /// code that writes them and the code that reads them must agree.
        /// </summary>
        [DataMember]
        public long Date { get; set; }

        [DataMember]
        public long HourDateTime { get; set; }
        [DataMember]
        public long DelayTime { get; set; }
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public int SyncState { get; set; }
        [DataMember]
        public string MappingId { get; set; }
    }
}
