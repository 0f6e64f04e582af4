namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MessageRepliedMessageHtmlConverter" />.
    /// </summary>
    internal class MessageRepliedMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<MessageRepliedMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageRepliedMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageRepliedMessage obj)
        {
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();

            // The nested message is rendered through ToHtml with the same service. A null Message
            // leaves Value empty.
            sb.Append(obj.Message?.ToHtml(SlackService));

            result.Value = sb.ToString();
            return result;
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageBase obj)
        {
            // The message must be a MessageRepliedMessage before the typed overload runs.
            CodeContract.Require(obj is MessageRepliedMessage, "Input should be MessageRepliedMessage");
            return this.Convert(obj as MessageRepliedMessage);
        }
    }
}
