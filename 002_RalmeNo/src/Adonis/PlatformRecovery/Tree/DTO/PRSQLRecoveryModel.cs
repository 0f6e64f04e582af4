/*
 * PRSQLRecoveryModel holds the three recovery model names as static string fields; it has no
 * instance data, and the fields can be reassigned process-wide.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRSQLRecoveryModel
    {
        [DataMember]
        public static string Full = "FULL";
        [DataMember]
        public static string BulkLogged = "BULK_LOGGED";
        [DataMember]
        public static string Simple = "SIMPLE";
    }
}
