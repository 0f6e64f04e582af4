/*
 * Describes the Tenant Migration module through the AveModule overrides: three job type numbers,
 * one agent type string, an ID of 5 and a name. The attributes hide it under Tenant Permission
 * (None) and show it under System Permission (Available), while ModuleDisplayMode returns
 * Available.
 */
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    [AveModule("Tenant Permission", DisplayMode.None)]
    [AveModule("System Permission", DisplayMode.Available)]
    public class TenantMigration : AveModule
    {
        private const string name = "Tenant Migration";

        public int TENANTGROUPMIGRATION_JOB_DTO_TYPE
        {
            get { return tenantgroupmigration_job_dto_type; }
        }


        public int TENANTTEAMSMIGRATION_JOB_DTO_TYPE
        {
            get { return tenantteamsmigration_job_dto_type; }
        }

        /// <summary>
        /// Returns 612, which is not among the values getAllJobTypes returns.
        /// </summary>
        public int TENANTSLACKMIGRATION_JOB_DTO_TYPE
        {
            get { return tenantslackmigration_job_dto_type; }
        }
        /// <summary>
        /// This is the only agent type the module reports, returned as a single-item list.
        /// </summary>
        public const string AGENT_TYPE_MIGRATION_Tenant = "100000000000000000000000000000000000000000000000000000000000000000";

        public override List<string> getAllAgentTypes()
        {
            return new List<string> { AGENT_TYPE_MIGRATION_Tenant };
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
        /// Builds a new list on each call, giving 609 then 611.
        /// </summary>
        public override List<int> getAllJobTypes()
        {
            return new List<int> { TENANTGROUPMIGRATION_JOB_DTO_TYPE,TENANTTEAMSMIGRATION_JOB_DTO_TYPE};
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
        /// Job type numbers 609, 611 and 612 are readonly per instance and read only through the
        /// properties above.
        /// </summary>
        private readonly int tenantgroupmigration_job_dto_type = 609;

        private readonly int tenantteamsmigration_job_dto_type = 611;

        private readonly int tenantslackmigration_job_dto_type = 612;
    }
}
