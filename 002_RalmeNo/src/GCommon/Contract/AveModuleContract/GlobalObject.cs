/*
 * Describes a module to the AveModule base through fixed overrides: a name, ID 5, one agent type,
 * one job type and the Available display mode. getAllAgentTypes and getAllJobTypes build a fresh
 * one-item list on every call, so a caller may change it without affecting other callers.
 * getSubModules, getAllPlanTypes and getCategories return null rather than an empty list, so
 * callers must check for null before looping.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    public class GlobalObject : AveModule
    {
        private const string name = "Global Object";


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
        /// Read only through the property below, which getAllJobTypes uses.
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
