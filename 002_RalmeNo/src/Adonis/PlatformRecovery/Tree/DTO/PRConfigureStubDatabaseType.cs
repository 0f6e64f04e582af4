/*
 * Three-state answer in which Unknown (0) is the default, kept apart from an explicit No (2).
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace ="http://www.ralmeno.com/PlatformRecovery")]
    public enum PRConfigureStubDatabaseType
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Yes = 1,
        [EnumMember]
        No =2
    }
}
