/*
 * Serializable three-way site flag; Undefined is 0, so a default value means neither IsOnline nor
 * Others.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum IsOnlineSite
    {
        [EnumMember]
        Undefined = 0,

        [EnumMember]
        IsOnline = 1,

        [EnumMember]
        Others = 2
    }
}
