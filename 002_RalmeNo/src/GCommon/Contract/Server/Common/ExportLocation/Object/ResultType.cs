using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    /// <summary>
    /// Represents the type of a result.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ResultType
    {
        /// <summary>
        /// The location archived successful.
        /// </summary>
        [EnumMember]
        Successful,

        /// <summary>
        /// UNC path error.
        /// </summary>
        [EnumMember]
        UNCPathError,

        /// <summary>
        /// Username or password error.
        /// </summary>
        [EnumMember]
        UserNameOrPasswordError
    };
}
