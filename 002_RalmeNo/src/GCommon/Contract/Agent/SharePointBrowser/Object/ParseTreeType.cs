using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    /// <summary>
    /// Specifies type of recurse tree.
    /// </summary>
    [DataContract]
    public enum ParseTreeType
    {
        /// <summary>
        /// Specifies unknown tree.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Specifies tree without user.
        /// </summary>
        [EnumMember]
        Tree,

        /// <summary>
        /// Specifies tree with user.
        /// </summary>
        [EnumMember]
        User
    }
}
