/*
 * Serializable outcome codes numbered 0 to 3 in declaration order, so inserting a member shifts
 * the numbers of those after it.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ZCheckADResultType
    {
        [EnumMember]
        NotFound,
        [EnumMember]
        DomainNotAddedInDB,
        [EnumMember]
        User,
        [EnumMember]
        Group,
    }
}
