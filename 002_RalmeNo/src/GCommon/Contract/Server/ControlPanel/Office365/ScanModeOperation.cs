/*
 * Scan operation kinds with explicit values: Add 0, Remove 1, Update 2.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public enum ScanModeOperation
    {
        [EnumMember]
        Add = 0,

        [EnumMember]
        Remove = 1,

        [EnumMember]
        Update = 2
    }
}
