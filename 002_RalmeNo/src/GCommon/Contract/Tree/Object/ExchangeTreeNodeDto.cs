/*
 * Tree node for Exchange content: mailboxes and their messages, with sender, date, attachment
 * flag, category, folder, license, size and state fields. It inherits the common tree node shape
 * from AveTreeNodeDto, closed over itself. The class is marked for both DataContractSerializer and
 * XmlSerializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;


namespace RalmeNo.GCommon.Contract.Tree.Object
{
    [DataContract]
    [XmlRoot("ExchangeTreeNodeDto")]
    public class ExchangeTreeNodeDto : AveTreeNodeDto<ExchangeTreeNodeDto>
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string Sender { get; set; }
        /// <summary>
        /// SendDate is a long whose unit is not set here; writers and readers must use the same
        /// encoding.
        /// </summary>
        [DataMember]
        public long SendDate { get; set; }
        [DataMember]
        public bool HasAttachment { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        /// <summary>
        /// BposInfo comes from the CentralAdmin.Object namespace and is serialized as a nested
        /// contract.
        /// </summary>
        [DataMember]
        public BposInfo BposInfo { get; set; }
        [DataMember]
        public MailboxType MailboxType { get; set; }

        [DataMember]
        public bool IsOnline { get; set; }
        [DataMember]
        public int ItemsCount { get; set; }

        [DataMember]
        public List<UserLicenseInfo> AssignedLicenses { get; set; }

        [DataMember]
        public long ItemsSize { get; set; }
        [DataMember]
        public int State { get; set; }
        /// <summary>
        /// LicenseString and DisplayLicenseString are stored separately, and neither is derived
        /// from the other here, so each must be set on its own.
        /// </summary>
        [DataMember]
        public string LicenseString { get; set; }
        [DataMember]
        public string DisplayLicenseString { get; set; }

        [DataMember]
        public string ErrorInfo { get; set; }
        [DataMember]
        public bool NeedAssignLicense { get; set; }
        
        /// <summary>
        /// LastInputMailbox has no [DataMember], so DataContractSerializer leaves it out.
        /// XmlSerializer, the target of the XmlRoot attribute, still writes it because it is a
        /// public read/write property.
        /// </summary>
        public string LastInputMailbox { get; set; }
        
        [DataMember]
        public string FolderName { get; set; }
    }
}
