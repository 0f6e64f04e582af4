/*
 * Serializable log choice where FullLogs is 0, the default, and ScrubLogs is 1.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum LogManagerType
    {
        [EnumMember]
        FullLogs = 0,

        [EnumMember]
        ScrubLogs = 1,
    }
}
