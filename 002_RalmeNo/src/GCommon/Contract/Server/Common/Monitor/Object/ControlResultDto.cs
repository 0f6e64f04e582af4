/*
 * Serializable result of a control request: a ControlResult value with a message and the affected
 * job id.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ControlResultDto
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string JobId { get; set; }

        [DataMember]
        public ControlResult Result { get; set; }
    }
}
