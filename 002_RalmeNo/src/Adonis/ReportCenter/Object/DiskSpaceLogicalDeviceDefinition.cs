/*
 * Describes one logical device for disk space reporting: its State, comment, id and name, the
 * media services attached as ServiceDto entries, and the physical devices behind it as a nested
 * definition list.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class DiskSpaceLogicalDeviceDefinition
    {
        [DataMember]
        public State State { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<ServiceDto> Media { get; set; }

        [DataMember]
        public List<DiskSpacePhysicalDeviceDefinition> PhysicalDevice { get; set; }
    }
}
