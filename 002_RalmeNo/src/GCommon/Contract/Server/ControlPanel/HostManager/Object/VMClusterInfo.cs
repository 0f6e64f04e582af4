/*
 * Describes a VM cluster by name, IPs, instance id, OS, OS version and shared-volume root. It is
 * marked both as a data contract and for XmlSerializer, which writes a VMClusterInfo root element
 * with each property as an attribute instead of a child element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object
{
	[DataContract(Namespace = "http://www.ralmeno.com")]
    [XmlRoot(ElementName = "VMClusterInfo")]
	public class VMClusterInfo
	{
		[DataMember]
		[XmlAttribute]
		public string Name { get; set; }
		[DataMember]
		[XmlAttribute]
		public List<string> IPs { get; set; }
		[DataMember]
		[XmlAttribute]
		public string InstanceId { get; set; }
		[DataMember]
		[XmlAttribute]
		public string OS { get; set; }
		[DataMember]
		[XmlAttribute]
		public string OSVersion { get; set; }
		[DataMember]
		[XmlAttribute]
		public string SharedVolumesRootBase { get; set; }
	}
}
