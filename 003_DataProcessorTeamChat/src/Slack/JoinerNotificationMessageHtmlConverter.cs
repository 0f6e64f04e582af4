namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="JoinerNotificationMessageHtmlConverter" />.
    /// </summary>
    internal class JoinerNotificationMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<JoinerNotificationMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="JoinerNotificationMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(JoinerNotificationMessage obj)
        {
            // A fixed div and span wrap the text. A null message or a null Text leaves Value null
            // rather than empty.
            var result = new HtmlTag
            {
                StartTag = "<div><span>",
                Value = obj?.Text,
                EndTag = "</span></div>",
            };
            return result;
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageBase obj)
        {
            // Reached through the joiner_notification_for_inviter subtype. The message must be a
            // JoinerNotificationMessage.
            CodeContract.Require(obj is JoinerNotificationMessage, "The type of the message should be JoinerNotificationMessage.");
            return this.Convert(obj as JoinerNotificationMessage);
        }
    }
}
