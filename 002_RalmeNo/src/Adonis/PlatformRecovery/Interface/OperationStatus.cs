/*
 * Operation states as bit flags for the data contract; each member is its own bit, so InProgress |
 * Faulted gives 5.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Interface
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery"), Flags]
    public enum OperationStatus
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        InProgress = 1,
        [EnumMember]
        Finished = 2,
        [EnumMember]
        Faulted = 4
    }
}
