/*
 * A data contract for one user property entry: a Check flag, a Name and an integer Index. All
 * three are serialized in the shared contract namespace.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class UserPropertyContent
    {
        [DataMember]
        public bool Check { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Index { get; set; }
    }
}
