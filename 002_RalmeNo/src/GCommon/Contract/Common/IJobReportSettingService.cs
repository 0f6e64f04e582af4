using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Common
{
    /// <summary>
    /// Resolves where job reports and reporting databases go. Per its summary, GetReportFolderPath
    /// puts the job date first only when IsAdvancedLocation is false. Reports produced under the
    /// two settings therefore land in differently shaped paths.
    /// </summary>
    public interface IJobReportSettingService
    {
        /// <summary>
        /// Gets job report sub-folder path, based on job category and start time:
        /// MobulePath + JobType+YMD
        /// </summary>
        string GetJobReportPath(BaseJobDto jobDto);

        /// <summary>
        /// Gets job report sub-folder path, based on job category
        /// </summary>
        /// <param name="category">Job category</param>
        /// <returns>Full path of reporting database file.</returns>
        string GetReportDBPath(PlanCategory category);

        /// <summary>
        /// If IsAdvancedLocation is true, get the reportType path + JobType. If IsAdvancedLocation is false, get the job date + reportType + JobType.
        /// </summary>
        string GetReportFolderPath(BaseJobDto jobDto);

        /// <summary>
        /// UNC path for the safe location report data
        /// </summary>
        /// <returns>UNC path</returns>
        string GetReportLocationSettingPolicy();

        /// <summary>
        /// Set UNC path for the safe location report data
        /// </summary>
        /// <param name="reportLocation">UNC path</param>
        void SaveReportLocationSettingPolicy(string reportLocation);

        /// <summary>
        /// Validate policy setting for the safe location report data
        /// </summary>
        string ValidateLocationSetting();
    }


}
