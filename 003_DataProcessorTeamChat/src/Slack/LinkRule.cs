/*
 * Turns links with an http, https, mailto or tel scheme, plus an optional "|label", into link
 * elements. The label is parsed with StyleRule. If that gives no elements, the link keeps the
 * label as plain text. Otherwise each styled piece becomes a text element whose built-in emoji
 * shortcodes are replaced by their alt text, and the resulting section is attached to the link.
 * Any exception gives a text element holding the raw match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class LinkRule : IRule
    {
        /// <summary>
        /// Group 1 is the address and group 3 the label, and group 3 is empty when there is no "|"
        /// part.
        /// </summary>
        Regex _linkRegex = new Regex(@"<((?:https?:\/\/|mailto:|tel:)[^|>]+)(\|([^>]*))?>");

        public MatchCollection Matches(string src)
        {
            return _linkRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            try
            {
                RichTextSectionElement richText;
                var style = new StyleRule();
                // The result is cast, so a return value of any other type throws and ends in the
                // raw-text fallback.
                richText = (RichTextSectionElement)style.Parse(match.Groups[3].Value);
                if (richText.Elements.Count == 0)
                {
                    return new LinkElement()
                    {
                        Text = match.Groups[3].Value,
                        Url = match.Groups[1].Value
                    };
                }

                var texts = new List<TextElement>();
                // Pieces that are not pending elements get a null text and a null style.
                richText.Elements.ForEach(e => texts.Add(new TextElement { Text = (e as PendingElement)?.Text, Style = (e as PendingElement)?.Style }));
                richText.Elements.Clear();
                foreach (var e in texts)
                {
                    // Each built-in key found in the text is replaced, and ToList collects the
                    // matching keys before any replacement happens.
                    foreach (var k in BuiltInEmoji.Instance.Emojis.Keys.Where(k => e.Text.Contains(k)).ToList())
                        e.Text = e.Text.Replace(k, BuiltInEmoji.Instance.Emojis[k].Alt);
                }
                texts.ForEach(t => richText.Elements.Add(t));
                return new LinkElement()
                {
                    Text = match.Groups[3].Value,
                    Url = match.Groups[1].Value,
                    RichTextSectionElement = richText,
                };
            }
            catch (Exception)
            { }
            return new TextElement(match.Value);
        }
    }
}
