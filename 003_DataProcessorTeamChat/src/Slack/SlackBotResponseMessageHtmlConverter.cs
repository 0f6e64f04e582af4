/*
 * Renders a Slackbot response as a div holding its text converted as Slack markdown. Tokens in the
 * result are then replaced using pairs that IdNameReplace found in the raw text.
 */
namespace Data.Processor.TeamChat.Slack
{
    using System;
    using System.Text;
    using Util.SlackOfflineAPI;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="SlackBotResponseMessageHtmlConverter" />.
    /// </summary>
    internal class SlackBotResponseMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<SlackBotResponseMessage>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="SlackBotResponseMessage"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(SlackBotResponseMessage obj)
        {
            HtmlTag result = HtmlTag.Div(string.Empty);

            // The pairs are taken from the raw text before markdown conversion, but they are
            // applied to the HTML output, so a key that the conversion altered is not found there.
            var dic = IdNameReplace.GetInstance(SlackService).GetCorrespondenceFromText(obj.Text);

            StringBuilder sb = new StringBuilder();
            sb.Append(new MarkdownText
            {
                Text = obj.Text,
                Type = "mrkdwn",
            }?.ToHtml(SlackService));

            result.Value = sb.ToString();
            // Pairs are applied in the dictionary's enumeration order, and Replace changes every
            // occurrence of each key.
            foreach (var kvp in dic)
            {
                result.Value = result.Value.Replace(kvp.Key, kvp.Value);
            }

            return result;
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MessageBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MessageBase obj)
        {
            CodeContract.Require(obj is SlackBotResponseMessage, "Input should be SlackBotResponseMessage");
            return this.Convert(obj as SlackBotResponseMessage);
        }
    }
}
