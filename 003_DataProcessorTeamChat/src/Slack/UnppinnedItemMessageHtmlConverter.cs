namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="UnppinnedItemMessageHtmlConverter" />.
    /// </summary>
    internal class UnppinnedItemMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<UnppinedItemMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="UnppinedItemMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(UnppinedItemMessage obj)
        {
            StringBuilder sb = new StringBuilder();

            // Text goes into the Div as given. A null Text yields an empty string.
            sb.Append(obj.Text);
            return HtmlTag.Div(sb.ToString());
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageBase obj)
        {
            // The message must be an UnppinedItemMessage before the typed overload runs.
            CodeContract.Require(obj is UnppinedItemMessage, "Input should be UnppinedItemMessage");
            return this.Convert(obj as UnppinedItemMessage);
        }
    }
}
