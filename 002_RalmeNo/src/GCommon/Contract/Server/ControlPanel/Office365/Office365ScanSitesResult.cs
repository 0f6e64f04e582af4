/*
 * Result of an Office 365 site scan: a state, per-site results and a connection result, plus admin
 * URL and multi-geo details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.SharePointBrowser;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class Office365ScanSitesResult
    {
        [DataMember]
        public ScanSitesResultState ResultState { get; set; }

        [DataMember]
        public List<Result> SiteResults { get; set; }

        [DataMember]
        public Result ConnectionResult { get; set; }

        /// <summary>
        /// The properties from here down have no [DataMember], so DataContractSerializer leaves
        /// them out. A receiver gets them at their defaults (null or false).
        /// </summary>
        public string ErrorMessage { get; set; }

        public bool HasMore { get; set; }

        public string SharepointAdminUrl { get; set; }

        public bool IsMultiGeo { get; set; }

        public List<string> MultiGeoAdminUrl { get; set; }

        public bool HasNoTenanAdminPrivilege { get; set; }
    }
}
