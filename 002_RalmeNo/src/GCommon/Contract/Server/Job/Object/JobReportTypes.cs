namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    /// <summary>
    /// Success is another name of success.
    /// </summary>
    public enum JobReportDetailStatus
    {
        success,
        skip,
        filter,
        fail,
        exception,
        Success = success
    }

    public enum JobReportDetailEntityType
    {
    }

    public enum CommentLevel
    {
    }

    public enum ParamKey
    {
        NormalText
    }

    /// <summary>
    /// One report or validation text: a key, how to read it and its format arguments.
    /// </summary>
    public class PropertyItem
    {
        public ParamKey PropertyType { get; set; }

        public string Key { get; set; }

        public string[] Args { get; set; }
    }
}
