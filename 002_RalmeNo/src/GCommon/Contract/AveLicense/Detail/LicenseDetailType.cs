namespace RalmeNo.GCommon.Contract.AveLicense.Detail
{
    /// <summary>
    /// Represents license detail type.
    /// </summary>
    /// <remarks>
    /// Attention: Don't use [Flag] attribute.
    /// </remarks>
    public enum LicenseDetailType
    {
        /// <summary>
        /// The value is 0.
        /// </summary>
        All = 0,

        /// <summary>
        /// The value is 1.
        /// </summary>
        Primary = 1,

        /// <summary>
        /// The value is 2.
        /// </summary>
        Maintenance = 2,

        /// <summary>
        /// The value is 4.
        /// </summary>
        ModuleDetail = 4,

        /// <summary>
        /// The value is 8. OneDrive Workspace.
        /// </summary>
        WorkSpace = 8,

        /// <summary>
        /// This value is 16. Sharepoint Data Seats.
        /// </summary>
        DataDetail_SP = 16,

        /// <summary>
        /// This value is 32. Exchange Data Seats.
        /// </summary>
        DataDetail_Exchange = 32,

        /// <summary>
        /// This value is 64. Google drive Data Seats.
        /// </summary>
        DataDetail_GoogleDrive = 64,

        /// <summary>
        /// This value is 128. Existed Groups Data Seats.
        /// </summary>
        DataDetail_Group = 128,

        /// <summary>
        /// This value is 256. Existed Teams Data Seats.
        /// </summary>
        DataDetail_Team = 256
    }
}
