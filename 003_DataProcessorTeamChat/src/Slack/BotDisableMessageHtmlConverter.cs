/*
 * Renders a bot-disabled message as a div whose value is the HTML of a "mrkdwn" MarkdownText built
 * from the message text, using the base converter's SlackService. The class serves both the
 * MessageBase and BotDisableMessage converter interfaces, and the MessageBase overload checks the
 * type before forwarding.
 */
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class BotDisableMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<BotDisableMessage>
    {
        public HtmlTag Convert(BotDisableMessage obj)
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
            CodeContract.Require(obj is BotDisableMessage, "Input should be BotDisableMessage");

            return this.Convert(obj as BotDisableMessage);
        }
    }
}
