/*
 * Renders a changed message as one div: when the message has blocks, each block is rendered and a
 * leading div is swapped for one with margins, otherwise the message text is rendered as Slack
 * markdown. An email-mode file and any thread broadcast message are appended after that body. The
 * MessageBase overload checks the runtime type and forwards to the typed overload, which lets the
 * subtype router hold this converter under its common interface.
 */
namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Linq;
    using System.Text;
    using Util.SlackOfflineAPI;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MessageChangedMessageHtmlConverter" />.
    /// </summary>
    internal class MessageChangedMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<MessageChangedMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageChangedMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageChangedMessage obj)
        {
            HtmlTag result = HtmlTag.Div(string.Empty);
            StringBuilder sb = new StringBuilder();
            string emailText = string.Empty;

            // Only a list of exactly one file in "email" mode yields email text, so two files, or
            // one file in another mode, add nothing here.
            if (obj.Files?.Count == 1 && obj.Files[0].Mode.Eq("email"))
            {
                emailText = obj.Files[0].ToHtml();
            }

            if (obj.Blocks?.Count > 0)
            {
                bool isFirst = true;
                foreach (var block in obj.Blocks)
                {
                    // A null block gives null HTML, and appending null to a StringBuilder adds
                    // nothing.
                    string blockHtml = block != null ? block.ToHtml(SlackService) : null;
                    string defaultPadding = string.Empty;
                    if (block as SectionBlock != null)
                    {
                        if (isFirst)
                        {
                            defaultPadding = "<div style=\"margin-bottom: 4px;\">";
                        }
                        else
                        {
                            defaultPadding = "<div style=\"margin-top: 8px;margin-bottom: 4px;\">";
                        }
                    }
                    else if (block as ContextBlock != null)
                    {
                        defaultPadding = "<div style=\"margin-top: 4px;margin-bottom: 4px;\">";
                    }

                    // Only HTML that starts with exactly "<div>" is rewritten. Substring(5) drops
                    // those five characters so the padded opening takes their place: for a first
                    // section, "<div>hi</div>" becomes "<div style=\"margin-bottom:
                    // 4px;\">hi</div>".
                    if (!string.IsNullOrEmpty(defaultPadding) && !string.IsNullOrEmpty(blockHtml) && blockHtml.StartsWith("<div>"))
                    {
                        blockHtml = $"{defaultPadding}{blockHtml.Substring(5)}";
                    }

                    sb.Append(blockHtml);
                    // Cleared after any block, not just sections, so a section that follows a
                    // context block gets the 8px top margin.
                    isFirst = false;
                }
            }
            else
            {
                // The "mrkdwn" type sends this text to the markdown converter through
                // TextHtmlConverter.
                sb.Append(new MarkdownText
                {
                    Text = obj.Text,
                    Type = "mrkdwn",
                }?.ToHtml(SlackService));
            }

            // Output order is the body, then the email text, then the broadcast message.
            sb.Append(emailText);

            sb.Append(obj.ThreadBroadcastMessage?.ToHtml(SlackService));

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
            CodeContract.Require(obj is MessageChangedMessage, "Input should be MessageChangedMessage");
            return this.Convert(obj as MessageChangedMessage);
        }
    }
}
