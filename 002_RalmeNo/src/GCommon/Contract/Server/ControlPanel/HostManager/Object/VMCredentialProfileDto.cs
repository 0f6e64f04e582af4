/*
 * Declares a memberless credential profile class and credential error enum.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object
{
    public class VMCredentialProfileDto
    {
    }

    public enum CredentialErrorCode
    {
    }
}
