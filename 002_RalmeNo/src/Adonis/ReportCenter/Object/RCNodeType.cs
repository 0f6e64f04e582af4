using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    /// <summary>
    /// Represents the node type of result grid.
    /// </summary>
    [DataContract]
    public enum RCNodeType
    {
        /// <summary>
        /// None.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// Deleted Site collection.
        /// </summary>
        [EnumMember]
        DeletedSiteCollection = 1
    }
}
