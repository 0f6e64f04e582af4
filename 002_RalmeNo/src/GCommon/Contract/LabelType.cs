using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract
{
    /// <summary>
    /// Members carry no explicit values, so each number follows declaration order. Reordering them
    /// changes what any stored integer means.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum LabelType
    {
        /// <summary>
        /// Indicates existing setting is none.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Indicates existing setting is RemoveOnly.
        /// </summary>
        [EnumMember]
        RemoveOnly,

        /// <summary>
        /// Indicates existing setting is Keep.
        /// </summary>
        [EnumMember]
        Keep,

        /// <summary>
        /// Indicates existing setting is ConfigMapping.
        /// </summary>
        [EnumMember]
        ConfigMapping
    }
}
