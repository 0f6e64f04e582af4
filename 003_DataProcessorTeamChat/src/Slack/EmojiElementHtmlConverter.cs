/*
 * Renders an emoji element inside a span. The name wrapped in colons, such as "smile" becoming
 * ":smile:", is looked up in the built-in emoji table. On a hit, that entry's HTML is used;
 * otherwise the literal colon-wrapped text is kept. The Element overload checks the type with
 * CodeContract.Require and then delegates.
 */
using System;
using System.Text;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class EmojiElementHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<EmojiElement>
    {
        public HtmlTag Convert(EmojiElement obj)
        {
            var tag = HtmlTag.Span("", "");
            var builder = new StringBuilder();
            var key = $":{obj.Name}:";
            if (BuiltInEmoji.Instance.Emojis.ContainsKey(key))
            {
                // A null table entry appends nothing, which leaves the span empty.
                builder.Append(BuiltInEmoji.Instance.Emojis[key]?.ToHtmlString(true));
            }
            else
            {
                builder.Append(key);
            }
            tag.Value = builder.ToString();
            return tag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is EmojiElement, "Input obj should be EmojiElement");
            return Convert(obj as EmojiElement);
        }
    }
}
