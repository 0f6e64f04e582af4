/*
 * Serializable authentication modes with fixed numbers from 0, Unknown, to 9, so unset values read
 * Unknown.
 */
using System.Runtime.Serialization;
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum AuthenticationModeOption
    {
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        Claims = 2,

        [EnumMember]
        OnlineLogin = 3,

        [EnumMember]
        Forms = 4,

        [EnumMember]
        AppToken = 5,

        [EnumMember]
        SAAndAppToken = 6,

        /// <summary>
        /// Value 7 is unassigned, so a raw 7 cast to this type matches no member.
        /// </summary>
        [EnumMember]
        ADFSProxy = 8,

        [EnumMember]
        ADFS = 9
    }
}
