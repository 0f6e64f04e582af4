/*
 * Enumerates IP restriction modes sent as a data contract; None is 0, the value an unset field
 * holds.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum IPRestrictionType
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Default = 1,

        [EnumMember]
        Customized = 2,
    }

}
