/*
 * Hook with a single stateless call that takes a list of job DTOs and returns result records
 * pairing services with job IDs.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface IServiceAndJobIdsAspect
    {
        /// <summary>
        /// get jobs' assign un-outdated services;
        /// </summary>
        List<ServiceAndJobIdsResultDto> GetRiseJobService(List<BaseJobDto> jobs);
    }
}
