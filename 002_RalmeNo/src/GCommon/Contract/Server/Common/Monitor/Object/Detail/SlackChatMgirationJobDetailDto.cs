/*
 * Migration detail row on JobDetailDto for one operation: the config name and property, the
 * related object, the source and target names and the permission applied. Every property is marked
 * DataMember, so each one is included in the data-contract form.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class SlackChatMgirationJobDetailDto : JobDetailDto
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
