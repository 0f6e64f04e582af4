using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    /// <summary>
    /// Represents a item report state.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum State
    {
        /// <summary>
        /// Indicates the item has been successfully processed.
        /// </summary>
        [EnumMember]
        Successed,

        /// <summary>
        /// Indicates the item has been failed to process.
        /// </summary>
        [EnumMember]
        Failed,

        /// <summary>
        /// Indicates the item has been skipped.
        /// </summary>
        [EnumMember]
        Skipped
    }
}
