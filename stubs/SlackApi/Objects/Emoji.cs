// Stands in for the Slack emoji table (BuiltInEmoji, Emoji) and the string helper Eq of Util.SlackOfflineAPI.Objects; the table is Emoji/emoji.json, built from the npm package emoji-datasource 16.0.0 (MIT).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Util.SlackOfflineAPI.Objects
{
    public class Emoji
    {
        public Emoji(string name, string unified)
        {
            this.Name = name;
            this.Alt = string.Concat(unified.Split('-').Select(code => char.ConvertFromUtf32(int.Parse(code, NumberStyles.HexNumber))));
        }

        public string Name { get; }

        public string Alt { get; }

        public string ToHtmlString(bool withTitle)
        {
            return withTitle
                ? $"<span title=\"{WebUtility.HtmlEncode(":" + this.Name + ":")}\">{this.Alt}</span>"
                : $"<span>{this.Alt}</span>";
        }

        public string ToReactionHtmlString()
        {
            return $"<span title=\"{WebUtility.HtmlEncode(":" + this.Name + ":")}\" style=\"font-size:16px;\">{this.Alt}</span>";
        }
    }

    public class BuiltInEmoji
    {
        private static readonly Lazy<BuiltInEmoji> instance = new Lazy<BuiltInEmoji>(() => new BuiltInEmoji(), true);

        private BuiltInEmoji()
        {
            var emojis = new Dictionary<string, Emoji>(StringComparer.Ordinal);
            using (var stream = typeof(BuiltInEmoji).Assembly.GetManifestResourceStream("Util.SlackOfflineAPI.emoji.json"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                var table = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                foreach (var item in table)
                {
                    emojis[":" + item.Key + ":"] = new Emoji(item.Key, item.Value);
                }
            }

            this.Emojis = emojis;
        }

        public static BuiltInEmoji Instance
        {
            get { return instance.Value; }
        }

        public IDictionary<string, Emoji> Emojis { get; }
    }

    public static class SlackStringExtensions
    {
        public static bool Eq(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
