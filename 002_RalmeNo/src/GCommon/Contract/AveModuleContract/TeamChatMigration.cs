/*
 * Team chat migration module for the AveModule contract, made entirely of constant overrides: a
 * name, ID 5, the Available display mode, one agent type and job type 621. getAllAgentTypes and
 * getAllJobTypes hand out a fresh single-entry list on each call. The sub-module, plan-type and
 * category methods return null, which callers must guard against before iterating.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    public class TeamChatMigration : AveModule
    {
        private const string name = "Team chat Migration";


        #region Job Define
        /// <summary>
        /// Some Constads.
        /// </summary>
        public const string AGENT_TYPE_MIGRATION_TEAMCHAT = "100000000000000000000000000000000000000000000000000000000000000000";
        #endregion


        public override List<string> getAllAgentTypes()
        {
            return new List<string>() { AGENT_TYPE_MIGRATION_TEAMCHAT };
        }

        /// <summary>
        /// Backing value for the job-type property; it is the only job type this module lists.
        /// </summary>
        private readonly int teamchatmigration_job_dto_type = 621;

        public int TEAMCHATMIGRATION_JOB_DTO_TYPE
        {
            get { return teamchatmigration_job_dto_type; }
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
            return new List<int>() { TEAMCHATMIGRATION_JOB_DTO_TYPE };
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
