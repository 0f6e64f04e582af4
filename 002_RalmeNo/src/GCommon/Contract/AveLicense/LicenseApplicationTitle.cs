/*
 * Serializable job titles numbered 0 to 12 in declaration order; the region directives do not
 * affect which type the attribute applies to.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AveLicense
{
    /// <summary>
    /// Enum class.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]

    #region Evolve

    public enum LicenseApplicationTitle
    {
        /// <summary>
        /// MSP is 0, so an unset title reads as MSP rather than Other.
        /// </summary>
        [EnumMember]
        MSP,

        [EnumMember]
        CLevel,

        [EnumMember]
        GeneralManagerVP,

        [EnumMember]
        Director,

        [EnumMember]
        Manager,

        [EnumMember]
        TeamLead,

        [EnumMember]
        SpecialistAnalystConsultant,

        [EnumMember]
        Architect,

        [EnumMember]
        Engineer,

        [EnumMember]
        Developer,

        [EnumMember]
        Administrator,

        [EnumMember]
        ManagedServiceProvider,

        /// <summary>
        /// Other is 12, the last value; adding titles before it renumbers it.
        /// </summary>
        [EnumMember]
        Other
    }

    #endregion Evolve
}
