// Stands in for the Slack Block Kit blocks and text objects of Util.SlackOfflineAPI.Objects, read with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Util.SlackOfflineAPI.Objects
{
    [JsonConverter(typeof(BlockJsonConverter))]
    public class Block
    {
        public Block()
        {
        }

        public Block(string type)
        {
            this.Type = type;
        }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class ActionsBlock : Block
    {
        public ActionsBlock() : base("actions")
        {
        }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class ContextBlock : Block
    {
        public ContextBlock() : base("context")
        {
        }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class DividerBlock : Block
    {
        public DividerBlock() : base("divider")
        {
        }
    }

    public class FileBlock : Block
    {
        public FileBlock() : base("file")
        {
        }

        [JsonProperty("file")]
        public File File { get; set; }
    }

    public class HeaderBlock : Block
    {
        public HeaderBlock() : base("header")
        {
        }

        [JsonProperty("text")]
        public TextBase Text { get; set; }
    }

    public class ImageBlock : Block
    {
        public ImageBlock() : base("image")
        {
        }

        [JsonProperty("title")]
        public TextBase Title { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("alt_text")]
        public string AltText { get; set; }

        [JsonProperty("image_width")]
        public double? ImageWidth { get; set; }

        [JsonProperty("image_height")]
        public double? ImageHeight { get; set; }
    }

    public class InputBlock : Block
    {
        public InputBlock() : base("input")
        {
        }

        [JsonProperty("element")]
        public Element Element { get; set; }

        [JsonProperty("label")]
        public TextBase Label { get; set; }
    }

    public class RichTextBlock : Block
    {
        public RichTextBlock() : base("rich_text")
        {
        }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class SectionBlock : Block
    {
        public SectionBlock() : base("section")
        {
        }

        [JsonProperty("text")]
        public TextBase Text { get; set; }

        [JsonProperty("accessory")]
        public Element Accessory { get; set; }

        [JsonProperty("fields")]
        public List<TextBase> Fields { get; set; }
    }

    public class UnkownBlock : Block
    {
        [JsonExtensionData]
        private IDictionary<string, JToken> additionalData;
    }

    [JsonConverter(typeof(TextJsonConverter))]
    public class TextBase
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }
    }

    public class PlainText : TextBase
    {
        public PlainText()
        {
            this.Type = "plain_text";
        }

        [JsonProperty("emoji")]
        public bool? ShouldParseEmoji { get; set; }
    }

    public class MarkdownText : TextBase
    {
        public MarkdownText()
        {
            this.Type = "mrkdwn";
        }
    }

    public class UnknownText : TextBase
    {
        [JsonExtensionData]
        private IDictionary<string, JToken> additionalData;
    }

    // Target of the alias Markdown = Util.SlackOfflineAPI.Objects.Markdown: the markdown text object.
    public class Markdown : MarkdownText
    {
    }

    public class BlockJsonConverter : ModelJsonConverter<Block>
    {
        private static readonly Dictionary<string, Type> blockTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["actions"] = typeof(ActionsBlock),
            ["context"] = typeof(ContextBlock),
            ["divider"] = typeof(DividerBlock),
            ["file"] = typeof(FileBlock),
            ["header"] = typeof(HeaderBlock),
            ["image"] = typeof(ImageBlock),
            ["input"] = typeof(InputBlock),
            ["rich_text"] = typeof(RichTextBlock),
            ["section"] = typeof(SectionBlock),
        };

        protected override Type SelectType(JObject json)
        {
            var type = (string)json["type"];
            return type != null && blockTypes.TryGetValue(type, out var blockType) ? blockType : typeof(UnkownBlock);
        }
    }

    public class TextJsonConverter : ModelJsonConverter<TextBase>
    {
        protected override Type SelectType(JObject json)
        {
            switch ((string)json["type"])
            {
                case "plain_text":
                    return typeof(PlainText);
                case "mrkdwn":
                    return typeof(MarkdownText);
                default:
                    return typeof(UnknownText);
            }
        }
    }
}
