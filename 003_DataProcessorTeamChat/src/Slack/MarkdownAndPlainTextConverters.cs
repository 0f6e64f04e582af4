namespace Data.Processor.TeamChat.Slack
{
    using System;
    using Util.SlackOfflineAPI;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MarkdownTextConverter" />.
    /// </summary>
    internal class MarkdownTextConverter : BaseAttributeConverter, IHtmlConverter<TextBase>, IHtmlConverter<MarkdownText>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="TextBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(TextBase obj)
        {
            // Selected for Type "mrkdwn". The object must be a MarkdownText.
            CodeContract.Require(obj is MarkdownText, "The object should be MarkdownText.");
            return this.Convert(obj as MarkdownText);
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="MarkdownText"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(MarkdownText obj)
        {
            HtmlTag result = HtmlTag.Empty();

            // A null Text returns the empty tag without calling the markdown renderer.
            if (obj.Text != null)
            {
                result.Value = SlackMarkdown.Instance(SlackService).ToHtml(obj.Text);
            }

            return result;
        }
    }

    /// <summary>
    /// Defines the <see cref="PlainTextConverter" />.
    /// </summary>
    internal class PlainTextConverter : IHtmlConverter<TextBase>, IHtmlConverter<PlainText>
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="TextBase"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(TextBase obj)
        {
            // Selected for Type "plain_text". The object must be a PlainText.
            CodeContract.Require(obj is PlainText, "The object should be PlainText.");
            return this.Convert(obj as PlainText);
        }

        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="obj">The obj<see cref="PlainText"/>.</param>
        /// <returns>The <see cref="HtmlTag"/>.</returns>
        public HtmlTag Convert(PlainText obj)
        {
            var style = string.Empty;

            // Emoji parsing runs only when ShouldParseEmoji is true. False or null passes Text
            // through unchanged.
            return HtmlTag.Span(obj.ShouldParseEmoji == true ? this.ParseEmoji(obj.Text) : obj.Text, style);
        }

        /// <summary>
        /// Text must not be null, because Regex.Matches throws on null input. The lookarounds do
        /// not consume colons, so "a :smile: b :x:" yields "smile", " b " and "x" as candidates.
        /// Only names found in BuiltInEmoji, with the colons added back, are replaced, and Replace
        /// swaps every occurrence.
        /// </summary>
        private string ParseEmoji(string text)
        {
            string result = text;
            string pattern = @"(?<=:).*?(?=:)";
            var matches = System.Text.RegularExpressions.Regex.Matches(text, pattern);
            foreach (var match in matches)
            {
                var matchStr = match?.ToString();
                if (!string.IsNullOrEmpty(matchStr))
                {
                    var emojiName = ":" + matchStr + ":";
                    if (BuiltInEmoji.Instance.Emojis.ContainsKey(emojiName))
                    {
                        result = result.Replace(emojiName, BuiltInEmoji.Instance.Emojis[emojiName]?.ToHtmlString(true));
                    }
                }
            }

            return result;
        }
    }
}
