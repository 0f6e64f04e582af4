using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.CentralAdmin.Object
{
    /// <summary>
    /// Specifies authentication of database server.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum PEDatabaseAuthentication
    {
        /// <summary>
        /// Specifies windows authentication.
        /// </summary>
        [EnumMember]
        Windows,

        /// <summary>
        /// Specifies sql authentication.
        /// </summary>
        [EnumMember]
        SQL
    }
}
