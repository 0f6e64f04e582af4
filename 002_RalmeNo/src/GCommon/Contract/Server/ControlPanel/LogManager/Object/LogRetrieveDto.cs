/*
 * Declares LogRetrieveDto as a public class with no members.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object
{
    public class LogRetrieveDto
    {
    }
}
