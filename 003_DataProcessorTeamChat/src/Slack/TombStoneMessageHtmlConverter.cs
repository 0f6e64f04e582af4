namespace Data.Processor.TeamChat.Slack
{
    using System;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="TombStoneMessageHtmlConverter" />.
    /// </summary>
    internal class TombStoneMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<TombStoneMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="TombStoneMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(TombStoneMessage obj)
        {
            // Reactions and files are cleared on the input object itself, so the caller sees them
            // emptied after conversion.
            obj.Reactions = new System.Collections.Generic.List<Reaction>();
            obj.files = new File[0];
            // The deleted-message class marks the output, and Value is the tombstone Text.
            var result = new HtmlTag
            {
                StartTag = "<div class='deleted-message'><span>",
                Value = obj?.Text,
                EndTag = "</span></div>"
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
            // Registered under the tombstone subtype. The message must be a TombStoneMessage.
            CodeContract.Require(obj is TombStoneMessage, "The type of the message should be TombStoneMessage.");
            return this.Convert(obj as TombStoneMessage);
        }
    }
}
