/*
 * Serialized enum of site template kinds; Unknown is 0, so an unset field reads as Unknown.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    [DataContract]
    public enum SharePointSiteTemplateType
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Normal,

        [EnumMember]
        AdminCenter,

        [EnumMember]
        OneDrive,

        [EnumMember]
        GroupTeamSite
    }
}
