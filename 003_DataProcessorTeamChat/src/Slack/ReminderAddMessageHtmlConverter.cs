namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="ReminderAddMessageHtmlConverter" />.
    /// </summary>
    internal class ReminderAddMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="ReminderAddMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(ReminderAddMessage obj)
        {
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();

            // Text is used as given. A null Text leaves Value as an empty string.
            sb.Append(obj.Text);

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
            // The message must be a ReminderAddMessage before the typed method runs.
            CodeContract.Require(obj is ReminderAddMessage, "Input should be ReminderAddMessage");
            return this.Convert(obj as ReminderAddMessage);
        }
    }
}
