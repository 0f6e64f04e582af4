// Stand-in for the migration contract of a Slack source connection: the export folder and the account that reaches it.
namespace RalmeNo.Migration.Contract.Contract.Object.SlackChat
{
    public class SlackChatConnectionContent
    {
        public string DomainAndUserName { get; set; }

        public string Password { get; set; }

        public string Path { get; set; }
    }
}
