/*
 * License detail for one module, readable as a data contract or as XML with Name as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalmeNo.GCommon.Contract.AveLicense.Detail
{
    [Serializable]
    [DataContract(Namespace = "http://www.ralmeno.com")]
    [XmlRoot("LicenseGlobalObjectDetail")]
    public class LicenseGlobalObjectDetail
    {
        /// <summary>
        /// Has no DataMember, so the data-contract form drops it, while XmlSerializer still writes
        /// it as an element.
        /// </summary>
        public int TotalConsumption { get; set; }

        [DataMember]
        [XmlAttribute("Name")]
        public ModuleName Name { get; set; }

        [DataMember]
        [XmlElement(ElementName = "GlobalObjectInfomations")]
        public List<LicenseDataDetail> GlobalObjectInfomations { get; set; }
    }
}
