/*
 * Filter rules built from a rule type and key-to-values pairs, shaped for both
 * DataContractSerializer and XmlSerializer. Both classes implement IExtensibleDataObject, so
 * members they do not declare are kept through a read-then-write round trip.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalmeNo.GCommon.Contract.Tree.Object
{
    [DataContract]
    [XmlRoot("FilterProperty")]
    public class FilterProperty : IExtensibleDataObject
    {
        /// <summary>
        /// EmitDefaultValue false leaves a RuleType at the enum's zero value out of the output, and
        /// a reader then gets that same default back. Under XmlSerializer the value is written as a
        /// RuleType attribute.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [XmlAttribute("RuleType")]
        public FilterPolicyRuleType RuleType { get; set; }

        /// <summary>
        /// XmlElement on a list makes XmlSerializer write each pair as a repeated Property element
        /// directly under the root, with no wrapper element. A null list is omitted by the data
        /// contract serializer.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [XmlElement("Property")]
        public List<PropertyKeyValuePair> Property { get; set; }

        /// <summary>
        /// Holds data the serializer read but this class does not declare, so it is written back
        /// out when the object is serialized again.
        /// </summary>
        private ExtensionDataObject extensionData;
        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionData; }
            set { this.extensionData = value; }
        }
    }

    [DataContract]
    [XmlRoot("PropertyKeyValuePair")]
    public class PropertyKeyValuePair : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        [XmlElement("Key")]
        public string Key { get; set; }

        /// <summary>
        /// Each string becomes its own PropertyValues element inside the pair; for example, two
        /// values give two sibling PropertyValues elements.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [XmlElement("PropertyValues")]
        public List<string> Values { get; set; }

        private ExtensionDataObject extensionData;
        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionData; }
            set { this.extensionData = value; }
        }
    }
}
