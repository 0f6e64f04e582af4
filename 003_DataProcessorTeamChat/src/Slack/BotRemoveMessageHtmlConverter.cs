/*
 * Renders a bot-removal message as a div whose body is the message text run through mrkdwn-to-HTML
 * conversion with the converter's SlackService. The MessageBase overload requires the input to be
 * a BotRemoveMessage and then forwards it to the typed Convert.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Bot remove message convert class
    /// </summary>
    internal class BotRemoveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<BotRemoveMessage>
    {
        /// <summary>
        /// Convert method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(BotRemoveMessage obj)
        {
            HtmlTag botRemoveMessageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder strBuilder = new StringBuilder();

            // Only Text is used; no mention or attachment pass follows, unlike the bot message
            // converter.
            strBuilder.Append(new MarkdownText() { Text = obj.Text, Type = @"mrkdwn" }?.ToHtml(this.SlackService));

            botRemoveMessageTag.Value = strBuilder.ToString();

            return botRemoveMessageTag;
        }

        /// <summary>
        /// Convert Method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is BotRemoveMessage, "Input should be BotRemoveMessage");
            return this.Convert(obj as BotRemoveMessage);
        }
    }
}
