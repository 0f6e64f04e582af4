/*
 * Tree node for G Suite content that adds an email address, a MailboxType and an integer State to
 * the shared AveTreeNodeDto shape. It is marked for both DataContractSerializer and XmlSerializer.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace RalmeNo.GCommon.Contract.Tree.Object
{
    [DataContract]
    [XmlRoot("GSuiteTreeNodeDto")]
    public class GSuiteTreeNodeDto : AveTreeNodeDto<GSuiteTreeNodeDto>
    {
        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public MailboxType MailboxType { get; set; }

        [DataMember]
        public int State { get; set; }
    }
}
