/*
 * Data-contract enum that separates built-in from custom permissions; BuiltIn is 0 and Custom is
 * 1.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum RolePermissionType
    {
        [EnumMember]
        BuiltIn,

        [EnumMember]
        Custom
    }
}
