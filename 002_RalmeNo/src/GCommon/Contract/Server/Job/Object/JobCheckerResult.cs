/*
 * A data contract that returns a job check outcome as a CheckResult value together with a text
 * message.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class JobCheckerResult
    {
        [DataMember]
        public CheckResult JobStatus { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
