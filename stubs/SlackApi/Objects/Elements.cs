// Stands in for the Slack Block Kit and rich-text elements of Util.SlackOfflineAPI.Objects, read with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Util.SlackOfflineAPI.Objects
{
    public interface IContainerElement
    {
        List<Element> Elements { get; set; }
    }

    [JsonConverter(typeof(ElementJsonConverter))]
    public class Element
    {
        public Element()
        {
        }

        public Element(string type)
        {
            this.Type = type;
        }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }
    }

    public class TextStyle
    {
        [JsonProperty("bold")]
        public bool Bold { get; set; }

        [JsonProperty("italic")]
        public bool Italic { get; set; }

        [JsonProperty("strike")]
        public bool Strike { get; set; }

        [JsonProperty("code")]
        public bool Code { get; set; }

        [JsonIgnore]
        public bool CodeStart { get; set; }

        [JsonIgnore]
        public bool CodeMiddle { get; set; }

        [JsonIgnore]
        public bool CodeEnd { get; set; }
    }

    public class Option
    {
        [JsonProperty("text")]
        public TextBase Text { get; set; }
    }

    public class TextElement : Element
    {
        public TextElement() : base("text")
        {
        }

        public TextElement(string text) : this()
        {
            this.Text = text;
        }

        [JsonProperty("style")]
        public TextStyle Style { get; set; }

        [JsonIgnore]
        public bool IsBotMessage { get; set; }
    }

    public class LinkElement : Element
    {
        public LinkElement() : base("link")
        {
        }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("style")]
        public TextStyle Style { get; set; }

        [JsonIgnore]
        public RichTextSectionElement RichTextSectionElement { get; set; }
    }

    public class UserElement : Element
    {
        public UserElement() : base("user")
        {
        }

        [JsonProperty("user_id")]
        public string UserId { get; set; }
    }

    public class ChannelElement : Element
    {
        public ChannelElement() : base("channel")
        {
        }

        [JsonProperty("channel_id")]
        public string ChannelId { get; set; }

        [JsonProperty("fallback_name")]
        public string FallbackName { get; set; }
    }

    public class UserGroupElement : Element
    {
        public UserGroupElement() : base("usergroup")
        {
        }

        [JsonProperty("usergroup_id")]
        public string UserGroupId { get; set; }

        [JsonProperty("fallback_name")]
        public string FallbackName { get; set; }
    }

    public class BroadCastElement : Element
    {
        public BroadCastElement() : base("broadcast")
        {
        }

        [JsonProperty("range")]
        public string Range { get; set; }
    }

    public class EmojiElement : Element
    {
        public EmojiElement() : base("emoji")
        {
        }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class DateElement : Element
    {
        public DateElement() : base("date")
        {
        }

        [JsonProperty("timestamp")]
        public string Timestamp { get; set; }

        [JsonProperty("fallback")]
        public string Fallback { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }

    public class ColorElement : Element
    {
        public ColorElement() : base("color")
        {
        }

        public ColorElement(string value) : this()
        {
            this.Value = value;
        }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("style")]
        public TextStyle Style { get; set; }
    }

    public class TeamElement : Element
    {
        public TeamElement() : base("team")
        {
        }
    }

    public class RichTextSectionElement : Element, IContainerElement
    {
        public RichTextSectionElement() : base("rich_text_section")
        {
        }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class RichTextListElement : Element, IContainerElement
    {
        public RichTextListElement() : base("rich_text_list")
        {
        }

        [JsonProperty("style")]
        public string Style { get; set; }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class RichTextQuoteElement : Element, IContainerElement
    {
        public RichTextQuoteElement() : base("rich_text_quote")
        {
        }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class RichTextPreformattedElement : Element, IContainerElement
    {
        public RichTextPreformattedElement() : base("rich_text_preformatted")
        {
        }

        [JsonProperty("elements")]
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class PlainTextElement : Element
    {
        public PlainTextElement() : base("plain_text")
        {
        }
    }

    public class MarkDownElment : Element
    {
        public MarkDownElment() : base("mrkdwn")
        {
        }
    }

    public class ImageElment : Element
    {
        public ImageElment() : base("image")
        {
        }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("alt_text")]
        public string AltText { get; set; }
    }

    public class ButtonActionElement : Element
    {
        public ButtonActionElement() : base("button")
        {
        }

        [JsonProperty("text")]
        public new TextBase Text { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }

    public class CheckBoxesActionElement : Element
    {
        public CheckBoxesActionElement() : base("checkboxes")
        {
        }

        [JsonProperty("options")]
        public List<Option> Options { get; set; } = new List<Option>();
    }

    public class RadioButtonsActionElement : Element
    {
        public RadioButtonsActionElement() : base("radio_buttons")
        {
        }

        [JsonProperty("options")]
        public List<Option> Options { get; set; } = new List<Option>();
    }

    public class StaticSelectActionElment : Element
    {
        public StaticSelectActionElment() : base("static_select")
        {
        }

        [JsonProperty("placeholder")]
        public TextBase Placeholder { get; set; }

        [JsonProperty("options")]
        public List<Option> Options { get; set; } = new List<Option>();
    }

    public class ExternalSelectActionElment : Element
    {
        public ExternalSelectActionElment() : base("external_select")
        {
        }

        [JsonProperty("placeholder")]
        public TextBase Placeholder { get; set; }

        [JsonProperty("options")]
        public List<Option> Options { get; set; } = new List<Option>();
    }

    public class UserSelectActionElment : Element
    {
        public UserSelectActionElment() : base("users_select")
        {
        }

        [JsonProperty("placeholder")]
        public TextBase Placeholder { get; set; }
    }

    public class PlainTextInputActionElement : Element
    {
        public PlainTextInputActionElement() : base("plain_text_input")
        {
        }

        [JsonProperty("placeholder")]
        public TextBase Placeholder { get; set; }

        [JsonProperty("initial_value")]
        public string InitialValue { get; set; }

        [JsonProperty("min_length")]
        public int? MinLength { get; set; }

        [JsonProperty("max_length")]
        public int? MaxLength { get; set; }
    }

    public class DatePickerActionElement : Element
    {
        public DatePickerActionElement() : base("datepicker")
        {
        }

        [JsonProperty("initial_date")]
        public string InitialDate { get; set; }
    }

    public class TimePickerActionElement : Element
    {
        public TimePickerActionElement() : base("timepicker")
        {
        }

        [JsonProperty("initial_time")]
        public string InitialTime { get; set; }
    }

    public class OverflowActionElement : Element
    {
        public OverflowActionElement() : base("overflow")
        {
        }
    }

    public class ChannelsSelectActionElment : Element
    {
        public ChannelsSelectActionElment() : base("channels_select")
        {
        }
    }

    public class ConversationsSelectActionElment : Element
    {
        public ConversationsSelectActionElment() : base("conversations_select")
        {
        }
    }

    public class MultiChannelsSelectActionElement : Element
    {
        public MultiChannelsSelectActionElement() : base("multi_channels_select")
        {
        }
    }

    public class MultiConversationsSelectActionElement : Element
    {
        public MultiConversationsSelectActionElement() : base("multi_conversations_select")
        {
        }
    }

    public class MultiExternalSelectActionElement : Element
    {
        public MultiExternalSelectActionElement() : base("multi_external_select")
        {
        }
    }

    public class MultiStaticSelectActionElement : Element
    {
        public MultiStaticSelectActionElement() : base("multi_static_select")
        {
        }
    }

    public class MultiUsersSelectActionElement : Element
    {
        public MultiUsersSelectActionElement() : base("multi_users_select")
        {
        }
    }

    public class UnkownElement : Element
    {
        // An element this model does not know may carry a text object rather than a string.
        [JsonProperty("text")]
        public new JToken Text { get; set; }

        [JsonExtensionData]
        private IDictionary<string, JToken> additionalData;
    }

    public class ElementJsonConverter : ModelJsonConverter<Element>
    {
        private static readonly Dictionary<string, Type> elementTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["text"] = typeof(TextElement),
            ["link"] = typeof(LinkElement),
            ["user"] = typeof(UserElement),
            ["channel"] = typeof(ChannelElement),
            ["usergroup"] = typeof(UserGroupElement),
            ["broadcast"] = typeof(BroadCastElement),
            ["emoji"] = typeof(EmojiElement),
            ["date"] = typeof(DateElement),
            ["color"] = typeof(ColorElement),
            ["team"] = typeof(TeamElement),
            ["rich_text_section"] = typeof(RichTextSectionElement),
            ["rich_text_list"] = typeof(RichTextListElement),
            ["rich_text_quote"] = typeof(RichTextQuoteElement),
            ["rich_text_preformatted"] = typeof(RichTextPreformattedElement),
            ["plain_text"] = typeof(PlainTextElement),
            ["mrkdwn"] = typeof(MarkDownElment),
            ["image"] = typeof(ImageElment),
            ["button"] = typeof(ButtonActionElement),
            ["checkboxes"] = typeof(CheckBoxesActionElement),
            ["radio_buttons"] = typeof(RadioButtonsActionElement),
            ["static_select"] = typeof(StaticSelectActionElment),
            ["external_select"] = typeof(ExternalSelectActionElment),
            ["users_select"] = typeof(UserSelectActionElment),
            ["plain_text_input"] = typeof(PlainTextInputActionElement),
            ["datepicker"] = typeof(DatePickerActionElement),
            ["timepicker"] = typeof(TimePickerActionElement),
            ["overflow"] = typeof(OverflowActionElement),
            ["channels_select"] = typeof(ChannelsSelectActionElment),
            ["conversations_select"] = typeof(ConversationsSelectActionElment),
            ["multi_channels_select"] = typeof(MultiChannelsSelectActionElement),
            ["multi_conversations_select"] = typeof(MultiConversationsSelectActionElement),
            ["multi_external_select"] = typeof(MultiExternalSelectActionElement),
            ["multi_static_select"] = typeof(MultiStaticSelectActionElement),
            ["multi_users_select"] = typeof(MultiUsersSelectActionElement),
        };

        protected override Type SelectType(JObject json)
        {
            var type = (string)json["type"];
            return type != null && elementTypes.TryGetValue(type, out var elementType) ? elementType : typeof(UnkownElement);
        }
    }
}
