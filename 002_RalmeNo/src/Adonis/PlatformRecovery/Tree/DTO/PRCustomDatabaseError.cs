/*
 * Error codes 0, 1, 2 and 4; the enum has no Flags attribute, so a value such as 3 matches no
 * member.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace="http://www.ralmeno.com")]
    public enum PRCustomDatabaseError
    {
        [EnumMember]
        NoError = 0,
        [EnumMember]
        SQLServerDown = 1,
        [EnumMember]
        NoCustomDb = 2,
        [EnumMember]
        ClusterInactiveNode = 4
    }
}
