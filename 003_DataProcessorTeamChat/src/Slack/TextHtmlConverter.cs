/*
 * Sends Slack text objects to the plain-text, markdown or unsupported converter according to their
 * Type, and ToHtml joins the resulting tag into one string. Instance uses the same scheme as the
 * message router: the service is stored before the constructor runs, and only the markdown
 * converter receives it.
 */
using System;
using System.Collections.Generic;
using Data.Wrapper.SlackChat;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Picks an HTML converter by the text object's Type. Instance keeps one converter and builds a new one when it is
    /// called with another service.
    /// </summary>
    public class TextHtmlConverter : IHtmlConverter<TextBase>
    {
        private static SCService _service;

        private static readonly object _instanceLock = new object();

        private static TextHtmlConverter _current;

        public static TextHtmlConverter Instance(SCService slackChatService)
        {
            lock (_instanceLock)
            {
                if (_current == null || _service != slackChatService)
                {
                    _service = slackChatService;
                    _current = new TextHtmlConverter();
                }
                return _current;
            }
        }

        /// <summary>
        /// Key for a missing or unrecognised Type.
        /// </summary>
        private const string Unknown = "||Unknown||";
        private Dictionary<string, IHtmlConverter<TextBase>> _textConverters = new Dictionary<string, IHtmlConverter<TextBase>>(StringComparer.OrdinalIgnoreCase);
        private TextHtmlConverter()
        {
            _textConverters.Add("plain_text", new PlainTextConverter());
            _textConverters.Add("mrkdwn", new MarkdownTextConverter() { SlackService = _service });
            _textConverters.Add(Unknown, new UnsupportedTextConverter());
        }

        public HtmlTag Convert(TextBase obj)
        {
            if (obj == null)
            {
                // A null object yields an empty tag, so ToHtml on null returns that tag's parts
                // instead of throwing.
                return HtmlTag.Empty();
            }

            IHtmlConverter<TextBase> converter = null;
            // Matching is case-insensitive, so "MRKDWN" finds the markdown converter, while an
            // empty Type or an unlisted one such as "rich" goes to the unsupported converter.
            var key = string.IsNullOrEmpty(obj.Type) ? Unknown : obj.Type;
            if (!_textConverters.TryGetValue(key, out converter))
            {
                converter = _textConverters[Unknown];
            }
            if (converter == null)
            {
                return null;
            }

            return converter.Convert(obj);
        }
    }

    public static class TextHtmlExtension
    {
        public static string ToHtml(this TextBase element, SCService scService)
        {
            var raw = TextHtmlConverter.Instance(scService).Convert(element);
            // String concatenation treats any null part as empty.
            return raw.StartTag + raw.Value + raw.EndTag;
        }
    }
}
