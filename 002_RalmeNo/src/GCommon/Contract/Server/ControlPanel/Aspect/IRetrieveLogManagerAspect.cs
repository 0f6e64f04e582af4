/*
 * Hook with one parameterless call that returns a list of log retrieval records.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface IRetrieveLogManagerAspect
    {
        List<LogRetrieveDto> RetrieveSensitive();
    }
}
