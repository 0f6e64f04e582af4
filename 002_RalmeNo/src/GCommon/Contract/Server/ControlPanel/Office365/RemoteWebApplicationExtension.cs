/*
 * A data contract with assigned agent ids, the SharePoint admin URL and multi-geo details. Every
 * property is a [DataMember], so, unlike Office365ScanSitesResult, all of them are serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class RemoteWebApplicationExtension
    {
        [DataMember]
        public List<string> AssignAgentIds { get; set; }

        [DataMember]
        public string SharepointAdminUrl { get; set; }

        [DataMember]
        public bool IsMultiGeo { get; set; }

        [DataMember]
        public List<string> MultiGeoAdminUrl { get; set; }

        [DataMember]
        public bool HasNoTenanAdminPrivilege { get; set; }
    }
}
