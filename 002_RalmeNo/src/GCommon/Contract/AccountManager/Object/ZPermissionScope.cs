/*
 * Serializable permission scope with explicit values 0, 1 and 2; None is the zero default.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ZPermissionScope
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Global = 1,

        [EnumMember]
        Farm = 2
    }
}
