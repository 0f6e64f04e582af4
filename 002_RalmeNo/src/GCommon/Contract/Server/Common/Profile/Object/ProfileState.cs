using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Profile.Object
{
    /// <summary>
    /// Specifies state of profile.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ProfileState
    {
        /// <summary>
        /// Indicates profile is in draft state.
        /// </summary>
        [EnumMember]
        Draft = -1,

        /// <summary>
        /// Indicates profile is in active state.
        /// </summary>
        [EnumMember]
        Active = 0,

        /// <summary>
        /// Indicates profile is in inactive state.
        /// </summary>
        [EnumMember]
        InActive = 1
    }
}
