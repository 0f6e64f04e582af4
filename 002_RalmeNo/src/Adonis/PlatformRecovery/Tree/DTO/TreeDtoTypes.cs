using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    /// <summary>
    /// A BLOB connector and the physical device it writes to.
    /// </summary>
    [DataContract]
    public class ConnectorInfo
    {
        [DataMember]
        public PhysicalDeviceDto PhysicalDeviceDto { get; set; }
    }

    /// <summary>
    /// A BLOB extender and the physical device it writes to.
    /// </summary>
    [DataContract]
    public class ExtenderItem
    {
        [DataMember]
        public PhysicalDeviceDto PhysicalDeviceDto { get; set; }
    }

    public class PRTreeNodeDto
    {
    }

    public class PRNodeExtraInfo
    {
    }

    public enum PRBackupLevel
    {
        Database
    }

    public enum PRBackupType
    {
    }

    public enum CompressionType
    {
    }
}
