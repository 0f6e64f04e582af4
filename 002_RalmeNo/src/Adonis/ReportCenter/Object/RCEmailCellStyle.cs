using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    /// <summary>
    /// Represents a cell style of the email.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum RCEmailCellStyle
    {
        /// <summary>
        /// Indicates default style.
        /// </summary>
        [EnumMember]
        Default,
        /// <summary>
        /// Indicates style 1.
        /// </summary>
        [EnumMember]
        Style1,
        /// <summary>
        /// Indicates style 2.
        /// </summary>
        [EnumMember]
        Style2
    }
}
