/*
 * System-setting content that carries one installation code string and is marked for data-contract
 * serialization.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Passphrase
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class FLYInstallationInfo : ISystemSettingContent
    {
        [DataMember]
        public string InstallationCode { get; set; }
    }
}
