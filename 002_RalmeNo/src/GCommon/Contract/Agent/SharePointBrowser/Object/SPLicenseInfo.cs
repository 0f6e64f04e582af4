using System.Runtime.Serialization;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    /// <summary>
    /// Licence information for one site collection; all fields are public and serialized.
    /// </summary>
    [DataContract]
    public class SPLicenseInfo
    {
        /// <summary>
        /// The ID of site collection
        /// </summary>
        [DataMember]
        public string SiteId;

        /// <summary>
        /// The url of site collection
        /// </summary>
        [DataMember]
        public string SiteUrl;

        [DataMember]
        public string TenantId;

        /// <summary>
        /// Marks whether the site is a OneDrive site rather than a normal site.
        /// </summary>
        [DataMember]
        public bool IsOneDrive;
        /// <summary>
        /// The user whoes type is "LicensedUser" has hold seat for Office 365.
        /// </summary>
        [DataMember]
        public List<SPUserInfo> UserSeats;
    }
}
