/*
 * Declares three storage entities; only PhysicalDeviceDto has members, an Id and Name serialized
 * as data members and carried by ConnectorInfo and ExtenderItem.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class SystemProfileDto
    {
    }

    [DataContract]
    public class PhysicalDeviceDto
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    public class LogicalDeviceDto
    {
    }
}
