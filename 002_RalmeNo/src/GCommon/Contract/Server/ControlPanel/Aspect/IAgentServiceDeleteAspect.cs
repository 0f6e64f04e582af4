/*
 * Hook that takes agent IDs and returns a list of validation results.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface IAgentServiceDeleteAspect
    {
        List<Common.ValidateAgentResultDto> ValidateUsedAgentServices(List<string> agentIds);
    }
}
