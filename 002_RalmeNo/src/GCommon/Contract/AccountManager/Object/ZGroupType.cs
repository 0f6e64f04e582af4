using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    /// <summary>
    /// Flags enum of group kinds, each a distinct power of two so kinds combine in one value; for
    /// example SuperAdmin | Local is 9, tested with bitwise AND.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    [System.Flags]
    public enum ZGroupType
    {
        [EnumMember] SuperAdmin = 1,
        [EnumMember] ActiveDirectory = 2,
        [EnumMember] [System.Obsolete("6.3 version don't use")] SecurityTrimming = 4,
        [EnumMember] Local = 8,
        [EnumMember] DedicatedTenantGroup = 16,
        [EnumMember] Operators = 32
    }
}
