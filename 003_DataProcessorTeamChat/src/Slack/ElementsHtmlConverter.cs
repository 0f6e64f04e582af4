/*
 * Renders a Slack element as HTML by choosing a converter from its Type string and delegating to
 * it. One cached instance is kept together with the SCService it was built for. Instance assigns
 * the static _scService first and then constructs, because the constructor copies that field into
 * many of the per-type converters. Convert matches the type case-insensitively, and both an empty
 * type and an unregistered type go to the fallback converter. The ToHtml extension gets the
 * instance for the given service and joins the returned tag's start tag, value and end tag into
 * one string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Data.Wrapper.SlackChat;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class ElementsHtmlConverter : IHtmlConverter<Element>
    {
        /// <summary>
        /// Used as the key when an element's Type is null or empty. It is also the dictionary key
        /// of the fallback converter that Convert uses for unregistered types.
        /// </summary>
        private const string UnknownType = "||unknown||";

        /// <summary>
        /// Static, so it is shared by every instance. The constructor reads it while building the
        /// converter table, so it must already hold the intended service when the constructor runs.
        /// </summary>
        private static SCService _scService;

        private static readonly object _instanceLock = new object();

        private static ElementsHtmlConverter _current;

        /// <summary>
        /// Returns the cached converter and builds a new one only when there is no cache yet or
        /// when the passed service differs from the stored one by !=. A new service replaces the
        /// singleton for all callers. The lock keeps the service assignment and the construction
        /// together, so no caller gets an instance built with another caller's service.
        /// </summary>
        public static ElementsHtmlConverter Instance(SCService slackService)
        {
            lock (_instanceLock)
            {
                if (_current == null || _scService != slackService)
                {
                    // Must come before the constructor call on the next line, because the
                    // constructor hands _scService to the converters it creates.
                    _scService = slackService;
                    _current = new ElementsHtmlConverter();
                }
                return _current;
            }
        }

        private Dictionary<string, IHtmlConverter<Element>> _converters = new Dictionary<string, IHtmlConverter<Element>>(StringComparer.OrdinalIgnoreCase);
        public ElementsHtmlConverter()
        {
            // Keys ignore case, so a Type of "Button" or "BUTTON" selects the same converter as
            // "button". The service and the resolvers are captured once, when the table is built;
            // a later service reaches the converters only through a rebuild in Instance.
            _converters = new Dictionary<string, IHtmlConverter<Element>>(StringComparer.OrdinalIgnoreCase)
            {
                ["multi_channels_select"] = new MultiChannelsSelectActionElementHtmlConverter(),
                ["multi_conversations_select"] = new MultiConversationsSelectActionElementHtmlConverter(),
                ["multi_external_select"] = new MultiExternalSelectActionElementHtmlConverter(),
                ["multi_static_select"] = new MultiStaticSelectActionElementHtmlConverter(),
                ["multi_users_select"] = new MultiUsersSelectActionElementHtmlConverter(),

                ["channels_select"] = new ChannelsSelectActionElmentHtmlConverter(),
                ["conversations_select"] = new ConversationsSelectActionElmentHtmlConverter(),
                ["external_select"] = new ExternalSelectActionElmentHtmlConverter() {SlackService = _scService},
                ["static_select"] = new StaticSelectActionElmentHtmlConverter() {SlackService = _scService},
                ["users_select"] = new UserSelectActionElmentHtmlConverter() {SlackService = _scService},

                ["button"] = new ButtonActionElementHtmlConverter() {SlackService = _scService},
                ["checkboxes"] = new CheckBoxesActionElementHtmlConverter() {SlackService = _scService},
                ["datepicker"] = new DatePickerActionElementHtmlConverter(),
                ["overflow"] = new OverflowActionElementHtmlConverter(),
                ["plain_text_input"] = new PlainTextInputActionElementHtmlConverter() {SlackService = _scService},
                ["radio_buttons"] = new RadioButtonsActionElementHtmlConverter() {SlackService = _scService},
                ["timepicker"] = new TimePickerActionElementHtmlConverter(),

                ["broadcast"] = new BroadCastElementHtmlConverter(),
                ["channel"] = new ChannelElementHtmlConverter() {Resolver = ResolverSelector.SelectChannelResolver()},
                ["emoji"] = new EmojiElementHtmlConverter(),
                ["image"] = new ImageElmentHtmlConverter(),
                ["link"] = new LinkElementHtmlConverter() {SlackService = _scService},
                ["mrkdwn"] = new MarkDownElmentHtmlConverter() {SlackService = _scService},
                ["rich_text_list"] = new RichTextListElementHtmlConverter() {SlackService = _scService},
                ["rich_text_preformatted"] = new RichTextPreformattedElementHtmlConverter() {SlackService = _scService},
                ["rich_text_quote"] = new RichTextQuoteElementHtmlConverter() {SlackService = _scService},
                ["rich_text_section"] = new RichTextSectionElementHtmlConverter() {SlackService = _scService},
                ["team"] = new TeamElementHtmlConverter(),
                ["text"] = new TextElementHtmlConverter() {SlackService = _scService},
                ["plain_text"] = new PlainTextElementHtmlConverter() {SlackService = _scService},
                ["user"] = new UserElementHtmlConverter() {UserResolver = ResolverSelector.SelectUserResolver(), SlackService = _scService},
                ["usergroup"] = new UserGroupElementHtmlConverter() {Resolver = ResolverSelector.SelectUserGroupResolver()},
                ["date"] = new DateElementHtmlConverter(),
                ["color"] = new ColorElementHtmlConverter(),
                [UnknownType] = new UnkownElementHtmlConverter(),
            };
        }


        /// <summary>
        /// A null or empty Type becomes UnknownType. Any other type that is not in the table also
        /// falls back to the UnknownType converter. For example, Type "EMOJI" uses the emoji
        /// converter, while an unregistered type such as "foo" uses the unknown-element converter.
        /// </summary>
        public HtmlTag Convert(Element element)
        {
            IHtmlConverter<Element> converter = null;
            var key = string.IsNullOrEmpty(element.Type) ? UnknownType : element.Type;
            if (!_converters.TryGetValue(key, out converter))
            {
                converter = _converters[UnknownType];
            }

            if (converter == null)
                return null;
            return converter.Convert(element);
        }
    }

    public static class ElementsHtmlExtension
    {
        /// <summary>
        /// Calling this with a different service than the previous call rebuilds the shared
        /// converter first.
        /// </summary>
        public static string ToHtml(this Element element, Wrapper.SlackChat.SCService scService)
        {
            var tag = ElementsHtmlConverter.Instance(scService).Convert(element);
            return tag.StartTag + tag.Value + tag.EndTag;
        }
    }
}
