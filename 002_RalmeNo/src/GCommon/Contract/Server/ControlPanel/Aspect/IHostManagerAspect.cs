/*
 * Hook taking host profile IDs and returning delete-check messages for the profiles that are in
 * use.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface IHostManagerAspect
    {
        List<DeleteCheckMessage> GetAllUsedHostProfileMessage(List<string> profileIds);
    }
}
