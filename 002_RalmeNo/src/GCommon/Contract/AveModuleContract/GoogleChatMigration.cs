/*
 * Module description for chat migration, built by overriding the AveModule members with constants.
 * Each call to getAllAgentTypes or getAllJobTypes returns a new list holding one entry: the
 * agent-type string or job type 628. The sub-module, plan-type and category lists come back null,
 * so any caller that iterates them needs a null check first. The display mode is always Available.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    public class GoogleChatMigration : AveModule
    {
        private const string name = "Google chat Migration";


        #region Job Define
        /// <summary>
        /// Some Constads.
        /// </summary>
        public const string AGENT_TYPE_MIGRATION_GOOGLECHAT = "100000000000000000000000000000000000000000000000000000000000000000";
        #endregion


        public override List<string> getAllAgentTypes()
        {
            return new List<string>() { AGENT_TYPE_MIGRATION_GOOGLECHAT };
        }

        /// <summary>
        /// Instance field behind the job-type property; this is the only job type the module lists.
        /// </summary>
        private readonly int googlechatmigration_job_dto_type = 628;

        public int GOOGLECHATMIGRATION_JOB_DTO_TYPE
        {
            get { return googlechatmigration_job_dto_type; }
        }



        public override int ID
        {
            get { return 5; }
        }

        public override string Name
        {
            get { return name; }
        }

        public override List<AveModule> getSubModules()
        {
            return null;
        }

        public override List<int> getAllPlanTypes()
        {
            return null;
        }

        public override List<int> getAllJobTypes()
        {
            return new List<int>() { GOOGLECHATMIGRATION_JOB_DTO_TYPE };
        }

        public override List<int> getCategories()
        {
            return null;
        }

        public override DisplayMode ModuleDisplayMode
        {
            get
            {
                return DisplayMode.Available;
            }
        }
    }
}
