namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MessageDeletedMessageHtmlConverter" />.
    /// </summary>
    internal class MessageDeletedMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<MessageDeletedMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageDeletedMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageDeletedMessage obj)
        {
            // Value is always an empty string, so no content of the deleted message is rendered
            // here.
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();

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
            // The message must be a MessageDeletedMessage before the typed overload runs.
            CodeContract.Require(obj is MessageDeletedMessage, "Input should be MessageDeletedMessage");
            return this.Convert(obj as MessageDeletedMessage);
        }
    }
}
