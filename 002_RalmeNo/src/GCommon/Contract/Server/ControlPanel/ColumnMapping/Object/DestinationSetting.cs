/*
 * A data contract, in the shared contract namespace, that carries two destination options: an
 * IsMigrateString flag and a MigrateBy string.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ColumnMapping.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class DestinationSetting
    {
        [DataMember]
        public bool IsMigrateString { get; set; }

        [DataMember]
        public string MigrateBy { get; set; }
    }
}
