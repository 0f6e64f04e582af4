namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="ThreadBroadcastMessageHtmlConverter" />.
    /// </summary>
    internal class ThreadBroadcastMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<ThreadBroadcastMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="ThreadBroadcastMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(ThreadBroadcastMessage obj)
        {
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();
            // Only Text, Files and Blocks are copied into a NormalMessage, which is then rendered
            // through the message dispatcher. Other fields of the broadcast are not used.
            var normal = new NormalMessage() { Text = obj.Text, Files = obj.Files, Blocks = obj.Blocks };
            sb.Append(normal.ToHtml(SlackService));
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
            // The message must be a ThreadBroadcastMessage before the typed overload runs.
            CodeContract.Require(obj is ThreadBroadcastMessage, "Input should be ThreadBroadcastMessage");
            return this.Convert(obj as ThreadBroadcastMessage);
        }
    }
}
