// Stands in for Data.Wrapper.SlackChat.SCConstant: the HTML formats of the Slack wrapper.
namespace Data.Wrapper.SlackChat
{
    public static class SCConstant
    {
        public const string DeletedTopicMessageFormat = "<i>This message has been deleted.</i>";
        public const string FileLinkFormat = "<a href=\"{0}\" title=\"{1}\">{1}</a>";
    }
}
