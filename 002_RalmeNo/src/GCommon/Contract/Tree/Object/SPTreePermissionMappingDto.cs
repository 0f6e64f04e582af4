/*
 * A data contract that maps a user name to a SPTreePermission on a URL within a farm, keyed by Id
 * and serialized in the shared contract namespace.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Tree.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class SPTreePermissionMappingDto
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string FarmId { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public SPTreePermission Permission { get; set; }
    }
}
