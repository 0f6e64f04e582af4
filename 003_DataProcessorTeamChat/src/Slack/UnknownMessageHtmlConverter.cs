namespace Data.Processor.TeamChat.Slack
{
    using System;
    using Newtonsoft.Json;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="UnknownMessageHtmlConverter" />.
    /// </summary>
    internal class UnknownMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<UnknownTypeMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="UnknownTypeMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(UnknownTypeMessage obj)
        {
            // The whole message is serialized to JSON with Json.NET and placed in the Div, so no
            // field is dropped.
            return HtmlTag.Div(JsonConvert.SerializeObject(obj));
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageBase obj)
        {
            // Also reached for every unregistered subtype. The message must be an
            // UnknownTypeMessage.
            CodeContract.Require(obj is UnknownTypeMessage, "Input should be UnknownTypeMessage");
            return this.Convert(obj as UnknownTypeMessage);
        }
    }
}
