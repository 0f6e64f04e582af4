/*
 * Migration detail row on JobDetailDto describing one operation, with its config, related object,
 * source and target identities and permission. Each property is a DataMember, so all of them cross
 * the data-contract boundary together.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class TeamChatMgirationJobDetailDto : JobDetailDto
    {
        [DataMember]
        public string Operation { get; set; }

        [DataMember]
        public string ConfigName { get; set; }

        [DataMember]
        public string RelatedObjectTitle { get; set; }

        [DataMember]
        public string ConfigProperty { get; set; }

        [DataMember]
        public string SourceDisplayname { get; set; }

        [DataMember]
        public string TargetLoginName { get; set; }

        [DataMember]
        public string TargetDisplayName { get; set; }

        [DataMember]
        public string Permission { get; set; }
    }
}
