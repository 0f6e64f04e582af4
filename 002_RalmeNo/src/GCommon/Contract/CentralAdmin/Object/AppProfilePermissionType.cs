using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.CentralAdmin.Object
{
    /// <summary>
    /// AppProfilePermissionType. Use for funcations to Register an App to tenants to have permissions.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum AppProfilePermissionType
    {
        /// <summary>
        /// Not use "None".
        /// </summary>
        [EnumMember]
        None = -1,

        /// <summary>
        /// This app used for the Office 365 BackupAndRestore. So register the BackupAndRestoreId Application.
        /// </summary>
        [EnumMember]
        BackupAndRestore = 0,

        /// <summary>
        /// This app used for the Office 365 Backup. So register the BackupAppId Application.
        /// </summary>
        [EnumMember]
        Backup = 1
    }
}
