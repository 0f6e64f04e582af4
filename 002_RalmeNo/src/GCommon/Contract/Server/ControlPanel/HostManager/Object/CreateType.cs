using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object
{
    /// <summary>
    /// Create is zero, so a profile with no create type is treated as created in the UI.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum CreateType
    {
        /// <summary>
        /// The host profile that created by RalmeNo cloud backup UI.
        /// </summary>
        [EnumMember]
        Create = 0,

        /// <summary>
        /// The host profile that created by data import.
        /// </summary>
        [EnumMember]
        DataImport = 1
    }
}
