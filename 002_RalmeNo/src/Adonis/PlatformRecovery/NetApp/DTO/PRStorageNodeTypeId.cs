/*
 * Node type ids with explicit values. Each two-digit id shares its leading digit with a one-digit
 * member, for example QTree 21 with Volume 2 and Root_BLOB 93 with Root 9; declaration order does
 * not follow the numbers, so QTree 21 comes before LUN 3.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace ="http://www.ralmeno.com/PlatformRecovery")]
    public enum PRStorageNodeTypeId
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Filer = 1,
        [EnumMember]
        Volume = 2,
        [EnumMember]
        QTree = 21,
        [EnumMember]
        LUN = 3,
        [EnumMember]
        CIFS = 4,
        [EnumMember]
        Server = 5,
        [EnumMember]
        SQL_Server_Instance = 51,
        [EnumMember]
        BLOB = 6,
        [EnumMember]
        Root = 9,
        [EnumMember]
        Root_Filer = 91,
        [EnumMember]
        Root_Farm = 92,
        [EnumMember]
        Root_BLOB = 93,

    }
}
