/*
 * Connection operation kinds with explicit values 0 to 2.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public enum ConnectionOperationType
    {
        SaveScanedSites = 0,
        MuanulInput = 1,
        Update = 2
    }
}
