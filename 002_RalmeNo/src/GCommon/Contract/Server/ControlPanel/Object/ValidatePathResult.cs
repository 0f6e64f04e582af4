using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    /// <summary>
    /// Failed is zero, so an unset result reads as failure. SuccessfullForTest is the success
    /// result for a wizard connection test.
    /// </summary>
    public enum ValidatePathResult
    {
        [EnumMember]
        Failed,

        [EnumMember]
        ExistSameDisk,

        [EnumMember]
        Successfull,

        /// <summary>
        /// Test Connection For Wizard
        /// </summary>
        [EnumMember]
        SuccessfullForTest,
        /// <summary>
        /// UNC Path Failed
        /// </summary>
        [EnumMember]
        UncPathFailed,
        /// <summary>
        /// Authentication Failed
        /// </summary>
        [EnumMember]
        AuthenticationFailed
    }
}
