/*
 * Data contract that carries a deployment id together with its creation time, stored as a long.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    [DataContract(Namespace="http://www.ralmeno.com")]
    public class DeployIDDto
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public long CreateTime { get; set; }
    }
}
