/*
 * Renders an ordinary user message as one HTML div. Blocks are rendered with the same per-block
 * margin styling as bot messages; when there are no blocks, the markdown text is used instead. An
 * email preview follows when the message carries exactly one email file, and a thread-broadcast
 * message is appended last. Unlike the bot converter, no mention-replacement pass runs over the
 * result.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// General message convert class
    /// </summary>
    internal class GeneralMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<NormalMessage>
    {
        /// <summary>
        /// User resolver
        /// </summary>
        public IResolver<User> UserResolver { get; set; }

        /// <summary>
        /// Covert normal message
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(NormalMessage obj)
        {
            //General Message 

            HtmlTag messageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder messageStringBuilder = new StringBuilder();

            //Message content
            string emailText = "";
            // The preview is taken only when there is exactly one file and its Mode matches
            // "email"; null Files makes the count test false.
            if(obj.Files?.Count == 1 && obj.Files[0].Mode.Eq("email"))
            {
                emailText = obj.Files[0].ToHtml();
            }

            // A null Blocks makes the lifted comparison false, so the markdown path is taken.
            if (obj.Blocks?.Count > 0)
            {
                var count = 0;
                foreach (var item in obj.Blocks)
                {
                    var convertedStr = item?.ToHtml(this.SlackService);

                    var tagStr = string.Empty;

                    if (item is SectionBlock)
                    {
                        // count goes up for every block, so only a leading SectionBlock skips the
                        // 8px top margin.
                        if(count==0)
                        {
                            tagStr = "<div style=\"margin-bottom: 4px;\">";
                        }
                        else
                        {
                            tagStr = "<div style=\"margin-top: 8px;margin-bottom: 4px;\">";
                        }
                    }
                    else if (item is ContextBlock)
                    {
                        tagStr = "<div style=\"margin-top: 4px;margin-bottom: 4px;\">";
                    }

                    // Restyling replaces just the leading five-character "<div>"; output that does
                    // not start with a bare "<div>" is appended unchanged.
                    if (!string.IsNullOrEmpty(tagStr) && !string.IsNullOrEmpty(convertedStr) && convertedStr.StartsWith("<div>"))
                    {
                        convertedStr = tagStr + convertedStr.Substring(5);
                    }

                    messageStringBuilder.Append(convertedStr);

                    count++;
                }
            }
            else
            {
                // With no blocks, Text goes through mrkdwn-to-HTML conversion; when blocks exist
                // but render empty, Text is not used as a fallback.
                messageStringBuilder.Append(new MarkdownText() { Text = obj.Text, Type = @"mrkdwn" }?.ToHtml(this.SlackService));
            }

            // The email preview comes after the body, and the broadcast message after that; this
            // order sets the order in the output.
            messageStringBuilder.Append(emailText);

            //Thread broadcast messages
            messageStringBuilder.Append(obj.ThreadBroadcastMessage?.ToHtml(this.SlackService));

            messageTag.Value = messageStringBuilder.ToString();

            return messageTag;
        }



        /// <summary>
        /// Convert attachment 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is NormalMessage, "Input object should be Message.");
            return this.Convert(obj as NormalMessage);
        }
    }
}
