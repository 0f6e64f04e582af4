namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    /// <summary>
    /// Email Server Type
    /// </summary>
    public enum EmailServerType
    {
        /// <summary>
        /// Custom is zero and so is the default value.
        /// </summary>
        Custom,
        Office365
    }
}
