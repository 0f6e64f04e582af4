/*
 * Describes a mailbox-like object with name, address, type, ids, display name, members and
 * assigned licenses. It has no explicit namespace, so it uses the default data contract namespace.
 * Its XML root element name is ExchangObjectNode exactly as written, so XML read through
 * XmlSerializer must use that name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalmeNo.GCommon.Contract.Tree.Object
{
    [DataContract]
    [XmlRoot("ExchangObjectNode")]
    public class ExchangeObjectNode
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string MailAddress { get; set; }

        [DataMember]
        public MailboxType Type { get; set; }

        [DataMember]
        public bool MailboxNotSure { get; set; }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string LegacyExchangeDN { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public List<string> Members { get; set; }

        /// <summary>
        /// UserLicenseInfo has no [DataContract], so DataContractSerializer serializes its public
        /// read/write properties as a plain type.
        /// </summary>
        [DataMember]
        public List<UserLicenseInfo> AssignedLicenses { get; set; }
    }
}
