/*
 * Kinds of data for a storage node, carried by data contract. Values run 0 to 8 in order, so an
 * unset field reads as NoData, while UnknownData is 8.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{

    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public enum PRStorageNodeDataType
    {
        [EnumMember]
        NoData,
        [EnumMember]
        Database,
        [EnumMember]
        Index,
        [EnumMember]
        FAST,
        [EnumMember]
        BLOB,
        [EnumMember]
        Customized,
        [EnumMember]
        Device,
        [EnumMember]
        SnapInfo,
        [EnumMember]
        UnknownData,
    }
}
