using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    /// <summary>
    /// Service settings stored as a system setting content.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ServiceConfigurationContent: ISystemSettingContent
    {
        /// <summary>
        /// Threshold for migration service settings.
        /// </summary>
        [DataMember]
        public int MinimumStorage { get; set; }

        /// <summary>
        /// Check for new versions to notice UI to display icon or not.
        /// </summary>
        [DataMember]
        public bool CheckNewVersion { get; set; }

        /// <summary>
        /// Have notice the user?
        /// </summary>
        [DataMember]
        public bool CheckStorage { get; set; }

        /// <summary>
        /// Whether show new version.
        /// </summary>
        [DataMember]
        public bool ShowNewVersion { get; set; }

        /// <summary>
        /// Service configuration notifications status.
        /// </summary>
        [DataMember]
        public Dictionary<string, bool> ServicesNotificationStatus { get; set; }
    }
}
