namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    /// <summary>
    /// Marks a data contract that is stored as a system setting.
    /// </summary>
    public interface ISystemSettingContent
    {
    }
}
