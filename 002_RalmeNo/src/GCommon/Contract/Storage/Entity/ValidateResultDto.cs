/*
 * A data contract for one validation result: a profile, a module name and a list of reference
 * strings, all serialized in the shared contract namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class ValidateResultDto
    {
        [DataMember]
        public string Profile { get; set; }

        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public List<string> Reference { get; set; }
    }
}
