/*
 * Names one storage volume and the storage system profile it belongs to, and can be serialised two
 * ways: DataContractSerializer follows the DataMember marks, while XmlSerializer writes each
 * property as an attribute on the root element named by XmlRoot.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    [XmlRoot("Volume Information")]
    public class PRCustomizedVolumeDto
    {
        /// <summary>
        /// 存储系统Id
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string SystemProfileID { get; set; }

        /// <summary>
        /// 存储系统名字
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string SystemProfileName { get; set; }

        /// <summary>
        /// 存储系统真正名称
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string StorageSystemName { get; set; }

        /// <summary>
        /// Volume Name
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string VolumeName { get; set; }
    }
}
