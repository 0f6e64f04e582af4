/*
 * Bundles one web site's binding for serialization: description, port, host header, path,
 * application URL, zone and SSL flag. Every member is written, including null strings and a zero
 * port.
 */
using System;
using System.Runtime.Serialization;
using RalmeNo.Adonis.PlatformRecovery.BLOB.DTO;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRIISSettingInfo
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string HostHeader { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string AppUrl { get; set; }

        [DataMember]
        public string Zone { get; set; }

        [DataMember]
        public bool UseSSL { get; set; }
    }
}
