using RalmeNo.GCommon.Contract.Server.ControlPanel.AuthenticationManager;
using RalmeNo.GCommon.Contract.SharePointBrowser;
using System.Runtime.Serialization;


namespace RalmeNo.GCommon.Contract.Server.Login
{
    /// <summary>
    /// Credential for Office 365 integration logon; LogonType is fixed and cannot be set.
    /// </summary>
    [DataContract(Namespace= "http://www.ralmeno.com")]
    public class Office365AccountCredential : BaseCredential
    {
        /// <summary>
        /// LogonType such as UsernamePassword
        /// </summary>
        public override AveAuthenticationTypes LogonType
        {          
            get
            {
                return AveAuthenticationTypes.Office365Integration;
            }
        }

        #region With_AOS
        /// <summary>
        /// AppID for Azure SAAS
        /// </summary>
        [DataMember]
        public string AppId { get; set; }

        /// <summary>
        /// base64 formatted token
        /// </summary>
        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Azure GCC High
        /// </summary>
        [DataMember]
        public string ClientUrl { get; set; }

        /// <summary>
        /// Azure code
        /// </summary>
        [DataMember]
        public string Code { get; set; }
                
        /// <summary>
        /// Microsoft Azure region
        /// </summary>
        public AveAzureCloudInstance AzureRegion { get; set; }
        #endregion
    }
}
