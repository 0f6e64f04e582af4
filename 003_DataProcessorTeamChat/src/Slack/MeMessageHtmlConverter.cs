namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MeMessageHtmlConverter" />.
    /// </summary>
    internal class MeMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<MeMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MeMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MeMessage obj)
        {
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();
            // User references in Text are rewritten through UserReplace for the sender's UserId
            // before the text goes into the Div Value.
            var text = UserReplace.GetInstance(SlackService).ReplaceUserName(obj.UserId, obj.Text);
            sb.Append(text);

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
            // The message must be a MeMessage. This converter is registered under the me_message
            // subtype.
            CodeContract.Require(obj is MeMessage, "Input should be MeMessage");
            return this.Convert(obj as MeMessage);
        }
    }
}
