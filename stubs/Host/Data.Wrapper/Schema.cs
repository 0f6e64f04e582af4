// Stand-in for the wrapper core's enums and setting keys (Data.Wrapper.ActionType, DataRole, DataProviderType, CommonSchema, SettingSchema, HttpHelper).
namespace Data.Wrapper
{
    public enum ActionType
    {
        None = 0,
        Add = 1,
        Create = 2,
        New = 3,
        POST = 4,
        Update = 5,
        Replace = 6,
        Overwrite = 7,
        Skip = 8,
        Recovery = 9
    }

    public enum DataRole
    {
        Source = 0,
        Src = Source,
        Destination = 1,
        Dest = Destination
    }

    public enum DataProviderType
    {
        Teams = 0,
        Office365 = Teams,
        TeamChat = Teams,
        Slack = 1,
        SlackChat = Slack,
        GoogleChat = 2
    }

    public static class CommonSchema
    {
        public const string DataRole = "DataRole";
        public const string SourceConnection = "SourceConnection";
        public const string SourceScopeUserName = "SourceScopeUserName";
    }

    public static class SettingSchema
    {
        public const string CustomizedUserAgent = "CustomizedUserAgent";
    }

    public static class HttpHelper
    {
    }
}
