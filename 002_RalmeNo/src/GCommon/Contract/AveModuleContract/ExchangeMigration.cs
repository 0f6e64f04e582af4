/*
 * Describes the Exchange Migration module to the module framework through the AveModule overrides:
 * job type numbers, one agent type string, an ID of 5, a name and a display mode. The two
 * attributes set a display mode for each permission: None under Tenant Permission and Available
 * under System Permission. ModuleDisplayMode always returns Available.
 */
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    [AveModule("Tenant Permission", DisplayMode.None)]
    [AveModule("System Permission", DisplayMode.Available)]
    public class ExchangeMigration : AveModule
    {
        private const string name = "Exchange Migration";

        public int EXCHANGEMIGRATION_JOB_DTO_TYPE
        {
            get { return exchangemigration_job_dto_type; }
        }


        public int GSUITEMIGRATION_JOB_DTO_TYPE
        {
            get { return gsuitemigration_job_dto_type; }
        }

        /// <summary>
        /// Returns 610, which is not among the values getAllJobTypes returns.
        /// </summary>
        public int IMAPPOP3MIGRATION_JOB_DTO_TYPE
        {
            get { return imappop3migration_job_dto_type; }
        }

        public const string AGENT_TYPE_MIGRATION_FILE = "10000000000000000000000000000000000000000000000000000000000000000";

        /// <summary>
        /// Builds a new single-item list on each call, so a caller can change the list without
        /// touching the constant.
        /// </summary>
        public override List<string> getAllAgentTypes()
        {
            return new List<string> { AGENT_TYPE_MIGRATION_FILE };
        }

        public override int ID
        {
            get { return 5; }
        }

        public override string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Returns null, not an empty list, as do getAllPlanTypes and getCategories, so callers
        /// must check for null before iterating.
        /// </summary>
        public override List<AveModule> getSubModules()
        {
            return null;
        }

        public override List<int> getAllPlanTypes()
        {
            return null;
        }

        /// <summary>
        /// Builds a new list from the properties on each call, giving 602 then 605.
        /// </summary>
        public override List<int> getAllJobTypes()
        {
            return new List<int> { EXCHANGEMIGRATION_JOB_DTO_TYPE, GSUITEMIGRATION_JOB_DTO_TYPE };
        }

        public override List<int> getCategories()
        {
            return null;
        }

        public override DisplayMode ModuleDisplayMode
        {
            get { return DisplayMode.Available; }
        }

        /// <summary>
        /// These are readonly instance fields rather than constants, so each instance holds its own
        /// copy, fixed at construction and read only through the properties above.
        /// </summary>
        private readonly int exchangemigration_job_dto_type = 602;

        private readonly int gsuitemigration_job_dto_type = 605;

        private readonly int imappop3migration_job_dto_type = 610;
    }
}
