namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="GroupUnarchiveMessageHtmlConverter" />.
    /// </summary>
    internal class GroupUnarchiveMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<GroupUnarchiveMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="GroupUnarchiveMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(GroupUnarchiveMessage obj)
        {
            // Only the Value of the Div tag is set here. A null Text appends nothing, so Value
            // becomes an empty string.
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();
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
            // Entry point from the subtype dispatcher. The message must be a GroupUnarchiveMessage
            // before the typed overload runs.
            CodeContract.Require(obj is GroupUnarchiveMessage, "Input should be GroupUnarchiveMessage");
            return this.Convert(obj as GroupUnarchiveMessage);
        }
    }
}
