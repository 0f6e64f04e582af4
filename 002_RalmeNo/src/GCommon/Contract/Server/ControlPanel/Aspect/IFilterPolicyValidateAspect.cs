/*
 * Hook taking filter policy IDs and returning a list of results about where those policies are
 * used.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface IFilterPolicyValidateAspect
    {
        List<ValidateUsedProfileResult> ValidateUsedFilterPolicy(List<string> filterPolicyIds);
    }
}
