/*
 * Names a server by internal name, display name and address, and is nested as RunOnServer inside
 * PRServiceStatusInfo.
 */
using System;
using System.Runtime.Serialization;


namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRServerInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Address { get; set; }
    }
}
