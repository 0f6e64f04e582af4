using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    /// <summary>
    /// The requirements of password strength.
    /// </summary>
    public enum CustomRequirements
    {
        /// <summary>
        /// An Uppercase.
        /// </summary>
        [EnumMember]
        Uppercase,
        /// <summary>
        /// A Lowercase.
        /// </summary>
        [EnumMember]
        Lowercase,
        /// <summary>
        /// A number.
        /// </summary>
        [EnumMember]
        Number,
        /// <summary>
        /// A special character(@#$%&*!,.)
        /// </summary>
        [EnumMember]
        SpecialCharacters
    }
}
