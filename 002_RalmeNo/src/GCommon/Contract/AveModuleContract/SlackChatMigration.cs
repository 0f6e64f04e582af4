/*
 * Fills in the AveModule contract for a chat migration module with fixed values: a name, ID 5, the
 * Available display mode, one agent type and job type 623. The two list methods that have content
 * allocate a new one-item list per call, so callers own what they receive. The sub-module,
 * plan-type and category methods return null, so callers need a null check before looping.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    public class SlackChatMigration : AveModule
    {
        private const string name = "Slack chat Migration";


        #region Job Define
        /// <summary>
        /// Some Constads.
        /// </summary>
        public const string AGENT_TYPE_MIGRATION_SLACKCHAT = "100000000000000000000000000000000000000000000000000000000000000000";
        #endregion


        public override List<string> getAllAgentTypes()
        {
            return new List<string>() { AGENT_TYPE_MIGRATION_SLACKCHAT };
        }

        /// <summary>
        /// Backing value for the job-type property; getAllJobTypes reads it through that property.
        /// </summary>
        private readonly int slackchatmigration_job_dto_type = 623;

        public int SLACKCHATMIGRATION_JOB_DTO_TYPE
        {
            get { return slackchatmigration_job_dto_type; }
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
            return new List<int>() { SLACKCHATMIGRATION_JOB_DTO_TYPE };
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
