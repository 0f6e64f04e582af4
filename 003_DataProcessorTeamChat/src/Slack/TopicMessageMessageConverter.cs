/*
 * Renders a Slack message through MessageMessageConverter. For a thread broadcast that is not
 * itself a reply and has its root message, it also prepends a header showing the root's rendered
 * content. The RootMessage is returned in a CommonResult marked Success.
 */
using RalmeNo.GCommon.Utility;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using System;
using System.Text;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;
using Markdown = Util.SlackOfflineAPI.Objects.Markdown;

namespace Data.Processor.TeamChat.Slack
{
    public class TopicMessageMessageConverter : IConvert<bool, MessageBase, IResult>
    {
        private readonly TCService targetService;
        private SCService sourceService;
        private readonly SCChat srcChat;
        private RalmeNo.GCommon.AveLogger logger = RalmeNo.GCommon.AveLogger.GetInstance(typeof(TopicMessageMessageConverter));
        private string TopicThreadBriadCastHeader = @"<div><span style=""float: left;"">replied to a thread:</span><div style=""color:#1264A3;display: block;text-overflow: ellipsis;overflow: hidden;white-space: nowrap;font-weight: 700;margin-right: 4px;margin-left: 4px;"">{0}</div></div>";
        public TopicMessageMessageConverter(SCChat srcChat, TCService destTCService)
        {
            sourceService = srcChat.SCService;
            targetService = destTCService;
            this.srcChat = srcChat;
        }

        public IResult Convert(bool isReply, MessageBase message)
        {
            var threadRoot = CommonConverter.Convert(message, new MessageMessageConverter(sourceService)).Extention.ParseObject<RootMessage>();           
            if (message is ThreadBroadcastMessage)
            {
                if (message is ThreadBroadcastMessage broadcastMessage && !broadcastMessage.IsReply && broadcastMessage.Root != null)
                {
                    var text = broadcastMessage.Root.Text;
                    // When the root has no text but has files, the first file's public permalink
                    // is wrapped in angle brackets, the way Slack mrkdwn writes links, and
                    // rendered as mrkdwn. An empty root text with one file therefore yields that
                    // link alone.
                    if (String.IsNullOrEmpty(text)  && broadcastMessage.Root.GetFiles() != null && broadcastMessage.Root.GetFiles().Count > 0)
                    {
                        text = text + "<" + broadcastMessage.Root.GetFiles()[0].PermalinkPublic + ">";
                        var mrkText = new MarkdownText()
                        {
                            Text = text,
                            Type = "mrkdwn"
                        };
                        var rootString = ReplaceConversationLink.GetInstance(sourceService).RemoveMark(mrkText.ToHtml(sourceService));
                        // The root HTML goes in as a Format argument, not as the format string, so
                        // any braces in it stay as text; only the {0} slot in the header is
                        // substituted.
                        threadRoot.Body.Content = string.Format(TopicThreadBriadCastHeader, rootString) + threadRoot.Body.Content;
                    }
                    else
                    {
                        // Otherwise the root message renders itself, and marks are removed before
                        // it goes into the header.
                        var rootString = ReplaceConversationLink.GetInstance(sourceService).RemoveMark(broadcastMessage.Root?.ToHtml(sourceService));
                        threadRoot.Body.Content = string.Format(TopicThreadBriadCastHeader, rootString) + threadRoot.Body.Content;
                    }
                }
                else if (message.Timestamp != null)
                {
                    logger.Debug($"Current message do not have root information,id :{message.Timestamp}.");
                }
            }
            return new CommonResult() { Status = Status.Success, Extention = threadRoot };
        }

        /// <summary>
        /// Prefers the mapped destination user's display name, falling back to the Slack display
        /// name.
        /// </summary>
        private Header CreateHeader(MessageBase msg, SlackUserInfo user, Util.Graph.User destUser)
        {
            return new Header(destUser != null ? destUser.DisplayName : user.DisplayName, msg.Time,
                msg.Editor?.EditedTime);
        }
    }
}
