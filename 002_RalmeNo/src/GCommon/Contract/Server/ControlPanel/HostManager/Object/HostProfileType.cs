/*
 * Host kinds are distinct numbers, not bits: HyperVCluster is 5, which equals HyperVHost |
 * VCenterHost, so compare values with equality.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum HostProfileType
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        HyperVHost = 1,

        [EnumMember]
        VMwareHost = 2,

        [EnumMember]
        VCenterHost = 4,

        [EnumMember]
        HyperVCluster = 5,
    }
}
