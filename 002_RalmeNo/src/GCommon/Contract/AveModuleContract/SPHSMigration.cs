/*
 * Describes the SharePoint High Speed Migration module through the AveModule overrides: one job
 * type number (518), three agent type strings, an ID of 5 and a name. Both permission attributes
 * mark it Available, which matches what ModuleDisplayMode returns.
 */
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    [AveModule("Tenant Permission", DisplayMode.Available)]
    [AveModule("System Permission", DisplayMode.Available)]
    public class SPHSMigration : AveModule
    {
        private const string name = "SharePoint High Speed Migration";

        public int SPHSMIGRATION_13ONLINE_JOB_DTO_TYPE
        {
            get { return sp13HighSpeedMigrationOnline_job_dto_type; }
        }

        /// <summary>
        /// getAllAgentTypes returns these three constants in declared order (07_10, 07_13, 10_13),
        /// so any caller that relies on position gets that order.
        /// </summary>
        public const string AGENT_TYPE_MIGRATION_07_10 = "1000000000000000000000000000000000000000000000000000";
        public const string AGENT_TYPE_MIGRATION_07_13 = "100000000000000000000000000000000000000000000000000000000";
        public const string AGENT_TYPE_MIGRATION_10_13 = "1000000000000000000000000000000000000000000000000000000000";

        public override List<string> getAllAgentTypes()
        {
            return new List<string> { AGENT_TYPE_MIGRATION_07_10, AGENT_TYPE_MIGRATION_07_13, AGENT_TYPE_MIGRATION_10_13 };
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
        /// Returns null rather than an empty list, as do getAllPlanTypes and getCategories, so
        /// callers must check for null before iterating.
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
        /// Builds a new single-item list holding 518 on each call, reading it through the property
        /// above.
        /// </summary>
        public override List<int> getAllJobTypes()
        {
            return new List<int> { SPHSMIGRATION_13ONLINE_JOB_DTO_TYPE };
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
        /// Backing value 518, exposed only through SPHSMIGRATION_13ONLINE_JOB_DTO_TYPE.
        /// </summary>
        private readonly int sp13HighSpeedMigrationOnline_job_dto_type = 518;
    }
}
