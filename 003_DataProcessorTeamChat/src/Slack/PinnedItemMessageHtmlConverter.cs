namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="PinnedItemMessageHtmlConverter" />.
    /// </summary>
    internal class PinnedItemMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<PinnedItemMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="PinnedItemMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(PinnedItemMessage obj)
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
            // The message must be a PinnedItemMessage before the typed overload runs.
            CodeContract.Require(obj is PinnedItemMessage, "Input should be PinnedItemMessage");
            return this.Convert(obj as PinnedItemMessage);
        }
    }
}
