/*
 * Renders a bot-added message as a div whose value is the HTML of a MarkdownText of type "mrkdwn"
 * built from the message text, using the base converter's SlackService. The MessageBase overload
 * checks the runtime type and forwards to the typed overload.
 */
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class BotAddMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>
    {
        public HtmlTag Convert(BotAddMessage obj)
        {
            HtmlTag htmlTag = HtmlTag.Div();
            var text = new System.Text.StringBuilder();

            var mark = new MarkdownText() { Text = obj.Text, Type = "mrkdwn" };
            text.Append(mark?.ToHtml(SlackService));
            htmlTag.Value = text.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is BotAddMessage, "Input shoule be BotAddMessage");

            return this.Convert(obj as BotAddMessage);
        }
    }
}
