/*
 * Flat description of a message sender, person or bot, built by SlackUserUtility for display.
 */
namespace Data.Processor.TeamChat.Slack
{
    public class SlackUserInfo
    {
        public string UserId { set; get; }
        public string BotId { set; get; }
        public string Email { set; get; }
        public string DisplayName { set; get; }
        public string RealName { set; get; }
        public bool IsBot { set; get; }
    }
}
