/*
 * Email send flag where No is 0, the default, and Send is 1.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum EmailStatus
    {
        No,
        Send
    }
}
