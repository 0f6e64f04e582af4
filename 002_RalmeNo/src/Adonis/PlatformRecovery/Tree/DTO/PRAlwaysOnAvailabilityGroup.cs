/*
 * PRAlwaysOnAvailabilityGroup describes one availability group: its id, name and port, its
 * listener names, the replica named for restore by default, and the per-replica details keyed by
 * string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    [KnownType("GetKnownTypes")]
    public class PRAlwaysOnAvailabilityGroup
    {
        /// <summary>
        /// Called through the KnownType attribute; the accepted subtypes come from
        /// AveKnownTypeContext for this type.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<System.Type> GetKnownTypes()
        {
            return RalmeNo.GCommon.Contract.AveKnownTypeContext.GetKnonwTypes(typeof(RalmeNo.Adonis.PlatformRecovery.Tree.DTO.PRAlwaysOnAvailabilityGroup));
        }

        [DataMember]
        public System.Guid GroupId { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public List<string> Listeners { get; set; }

        [DataMember]
        public string RestoreDefaultReplica { get; set; }

        [DataMember]
        public Dictionary<string, AvailabilityReplicaInfo> Replicas { get; set; }

        /// <summary>
        /// Starts from empty values rather than nulls, so Listeners and Replicas can be filled
        /// directly; deserialization bypasses this constructor.
        /// </summary>
        public PRAlwaysOnAvailabilityGroup()
        {
            GroupId = Guid.Empty;
            GroupName = string.Empty;
            RestoreDefaultReplica = string.Empty;
            Listeners = new List<string>();
            Replicas = new Dictionary<string, AvailabilityReplicaInfo>();
        }
    }
}
