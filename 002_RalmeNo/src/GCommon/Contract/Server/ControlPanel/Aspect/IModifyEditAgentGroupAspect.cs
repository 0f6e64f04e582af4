/*
 * Hook told about an edited agent group that answers with a check result.
 */
using RalmeNo.GCommon.Contract.Server.Common;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface IModifyEditAgentGroupAspect
    {
        CheckResult NotifyAgentGroupEdit(ServiceGroupDto group);
    }
}
