/*
 * Turns Slack-style angle-bracket markup ("<target|label>", "<!here>", "<#channel|name>") into
 * plain labels or styled HTML. It also converts Slack emphasis characters into styled spans. One
 * instance is cached per service, and the service is held in a static field shared by every
 * caller. ReplaceLinksForBot collects each bracketed segment and maps it to its HTML replacement,
 * and it calls ReplaceFormatChart for link labels. ReplaceFormatChart hides links behind GUID
 * placeholders while it rewrites the markers, then puts the links back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Util.ChatUtil;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Lazily created, service-bound instance that holds the Slack service used when rendering
    /// markdown.
    /// </summary>
    public class IdNameReplace
    {
        /// <summary>
        /// Guards creation of the cached instance so concurrent callers do not build two at once.
        /// </summary>
        static readonly object locker = new object();
        static IdNameReplace uniqueInstance;
        /// <summary>
        /// Static, so a new instance built for another service also changes the service seen
        /// through every earlier reference.
        /// </summary>
        static SCService _service; 
        private IdNameReplace(SCService slackService)
        {
            _service = slackService; 
        }

        public static IdNameReplace GetInstance(SCService slackService)
        {
            lock (locker)
            {
                // A new instance is built whenever the service passed in differs from the stored
                // one. Alternating between two services therefore rebuilds the instance on every
                // call.
                if (uniqueInstance == null || _service != slackService)
                {
                    uniqueInstance = new IdNameReplace(slackService);
                }
            }
            return uniqueInstance;
        }
        /// <summary>
        /// Maps each non-http "&lt;...|label&gt;" match to its label, and also maps the key part to
        /// the same label. The key starts at an uppercase letter after '&lt;'. Example:
        /// "&lt;C12|general&gt;" gives "&lt;C12|general&gt;"→"general" and "C12"→"general". The key
        /// entry is skipped when the label contains the key. Matches with an empty label and
        /// repeated keys are also skipped.
        /// </summary>
        public Dictionary<string, string> GetCorrespondenceFromText(string text)
        {
            Dictionary<string, string> properNames = new Dictionary<string, string>();
            Regex properNameRegex = new Regex(@"<[^<]*?(?<key>[A-Z][^<]*?)\|(?<value>.*?)>");
            foreach (Match someMatch in properNameRegex.Matches(text))
            {
                if (!someMatch.Value.StartsWith("<http://") && !someMatch.Value.StartsWith("<https://"))
                {
                    if (!properNames.ContainsKey(someMatch.Value) && !string.IsNullOrEmpty(someMatch.Groups["value"].Value))
                    {
                        properNames.Add(someMatch.Value, someMatch.Groups["value"].Value);
                    }
                    if (!someMatch.Groups["value"].Value.Contains(someMatch.Groups["key"].Value) && !properNames.ContainsKey(someMatch.Groups["key"].Value) && !string.IsNullOrEmpty(someMatch.Groups["value"].Value))
                    {
                        properNames.Add(someMatch.Groups["key"].Value, someMatch.Groups["value"].Value);
                    }
                }
            }
            return properNames;
        }
        public string ReplaceAllLink(string text)
        {
            // Null or empty input returns null rather than an empty string.
            if (string.IsNullOrEmpty(text))
                return null;
            string result = text;
            Regex linkRegex = new Regex("<.*?\\|(?<value>.*?)>");
            foreach (Match match in linkRegex.Matches(text))
            {
                result = result.Replace(match.Value, match.Groups["value"].Value);
            }
            return result;
        }

        /// <summary>
        /// Returns a map from each bracketed segment in the message to its HTML replacement; the
        /// message itself is not changed. Segments that point to Slack archives or files, user
        /// mentions starting "&lt;@", and repeated segments get no entry. A null message throws
        /// when its Length is read.
        /// </summary>
        public Dictionary<string, string> ReplaceLinksForBot(string messageText)
        {
            Dictionary<string, string> correspondence = new Dictionary<string, string>();
            List<string> text = new List<string>();
            bool checkLink = false;
            int startIndex = 0;
            for (int index = 0; index < messageText.Length; index++)
            {
                char charTmp = messageText[index];

                // Each '<' restarts the segment. With nested brackets, only the text from the last
                // '<' before a '>' is captured. A '>' that comes before any '<' is ignored.
                if (charTmp == '<')
                {
                    checkLink = true;
                    startIndex = index;
                }
                if (charTmp == '>' && checkLink == true)
                {
                    text.Add(messageText.Substring(startIndex, index - startIndex + 1));
                    startIndex = 0;
                    checkLink = false;
                }
            }
            foreach (var e in text)
            {
                if (!e.Contains("slack.com/archives") && !e.Contains("slack-files.com") && !e.Contains(".slack.com/files/") && !e.Contains(".slack.com/files-pri/") && !e.StartsWith("<@") && !correspondence.ContainsKey(e))
                {
                    if (char.IsLetter((e.ToCharArray())[1]))
                    {
                        var startPosition = e.IndexOf("|");
                        if (startPosition > -1 && startPosition < e.Length)
                        {
                            // The label is the text between '|' and the closing '>', and it is run
                            // through ReplaceFormatChart so Slack emphasis in it becomes styled
                            // HTML. The href and title are the part before the pipe, with quotes
                            // escaped.
                            string content = e.Substring(startPosition + 1, e.Length - startPosition - 2);
                            content = ReplaceFormatChart(content);
                            string url = QuoteAttribute(e.Substring(1, startPosition - 1));
                            string aTag = "<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>";
                            correspondence.Add(e, string.Format(aTag, url, url, content));
                        }
                        else if (startPosition < 0 && e.Length > 0)
                        {
                            // A link without a pipe uses the inner URL as its href, title and
                            // visible text. Only the href and title copies are quote-escaped.
                            string url = e.Substring(1, e.Length - 2);
                            string attributeUrl = QuoteAttribute(url);
                            string aTag = "<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>";
                            correspondence.Add(e, string.Format(aTag, attributeUrl, attributeUrl, url));
                        }
                    }

                    else if (e.Equals("<!here>") || e.Equals("<!channel>") || e.Equals("<!everyone>"))
                    {
                        string spanTag = "<span style=\"color: #6264a7\">{0}</span>";
                        correspondence.Add(e, string.Format(spanTag, e.Replace("<!", "").Replace(">", "")));
                    }
                    else if (e.Contains("|"))
                    {
                        string spanTag = "<span style=\"color: #6264a7\">{0}</span>";
                        // A channel reference "<#C1|general>" becomes "#general". Any other piped
                        // segment, such as "<!subteam^S1|team>", shows only the text after the
                        // first pipe.
                        if (e.StartsWith("<#"))
                        {
                            correspondence.Add(e, string.Format(spanTag, "#" + e.Split('|')[1].TrimEnd('>')));
                        }
                        else
                        {
                            correspondence.Add(e, string.Format(spanTag, e.Split('|')[1].TrimEnd('>')));
                        }
                    }
                }
            }
            return correspondence;
        }

        private static string QuoteAttribute(string value)
        {
            // Only double quotes are escaped, which keeps the value from ending the double-quoted
            // href or title attribute early; null stays null.
            return value?.Replace("\"", "&quot;");
        }

        public string ReplaceFormatChart(string messageText)
        {
            // This is a workground to let the slack IBlockConverter.common is loaded.
            string text = @"234
324
3432";
            // The converted markdown result is discarded; only the ToHtml call on the shared
            // service is made.
            Util.SlackOfflineAPI.Objects.MarkdownText markdownText = new Util.SlackOfflineAPI.Objects.MarkdownText();
            markdownText.Text = text;
            markdownText.Type = "mrkdwn";
            markdownText.ToHtml(_service);
            // Replace code char to fake char.
            messageText = messageText.Replace("```", "^");
            Dictionary<char, string> chars = new Dictionary<char, string>();
            chars.Add('*', "font-weight: 700;");
            chars.Add('_', "font-style: italic;");
            chars.Add('~', "text-decoration: line-through;");
            chars.Add('^', "padding: 8px;border: 1px solid #D9D9D9;border-radius: 3px;font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;");
            chars.Add('`', "padding: 2px 3px 1px;border: 1px solid #D9D9D9;border-radius: 3px;color: #e01e5a;font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;");
            //Replace link.
            StringBuilder stringBuilder = new StringBuilder();
            Dictionary<string, string> correspondence = new Dictionary<string, string>();
            // Each "<...>" span is swapped for a fresh GUID and recorded so it can be restored
            // later. This keeps characters inside links, such as '_' in URLs, from being read as
            // formatting. The loop stops once no '>' follows the first '<'.
            while (messageText.IndexOf("<") >= 0 && messageText.IndexOf(">") > messageText.IndexOf("<"))
            {
                stringBuilder.Append(messageText.Substring(0, messageText.IndexOf("<")));
                string guidKey = Guid.NewGuid().ToString();
                string oldLinkString = messageText.Substring(messageText.IndexOf("<"), messageText.IndexOf(">") - messageText.IndexOf("<") + 1);
                correspondence.Add(guidKey, oldLinkString);
                stringBuilder.Append(guidKey);
                messageText = messageText.Substring(messageText.IndexOf(">") + 1);
            }
            stringBuilder.Append(messageText);
            messageText = stringBuilder.ToString();


            // For each marker, the text is split on that character. Only an odd part count, which
            // means an even number of markers, is rewritten, so unbalanced markers stay literal.
            // Example: "a *b* c" splits into "a ", "b", " c" and becomes "a " + bold span("b") + "
            // c". An empty odd part keeps its markers, so "**" remains as "**".
            foreach (var e in chars)
            {
                if (messageText.Contains(e.Key.ToString()))
                {
                    var textArray = messageText.Split(new char[] { e.Key }).ToList();
                    if (textArray.Count % 2 == 1)
                    {
                        StringBuilder messageAfterReplace = new StringBuilder();
                        messageAfterReplace.Append(textArray[0]);
                        for (int i = 1; i < textArray.Count; i++)
                        {
                            var part = textArray[i];
                            if (i % 2 == 1)
                            {
                                if (i != textArray.Count - 1)
                                {
                                    if (string.IsNullOrEmpty(part))
                                    {
                                        messageAfterReplace.Append($"{e.Key.ToString()}{part}{e.Key.ToString()}");
                                    }
                                    else
                                    {
                                        // Code blocks become a padded div so they sit on their own
                                        // lines; the other markers become inline spans.
                                        if (e.Key.Equals('^'))
                                        {
                                            messageAfterReplace.Append("<div style=\"" + e.Value + "\">" + part + "</div>");
                                        }
                                        else
                                        {
                                            messageAfterReplace.Append("<span style=\"" + e.Value + "\">" + part + "</span>");
                                        }
                                    }
                                }
                                else
                                {
                                    messageAfterReplace.Append($"{e.Key.ToString()}{part}");
                                }

                            }
                            else
                                messageAfterReplace.Append(part);
                        }
                        //Switch back code character
                        if (e.Key.Equals('^'))
                        {
                            // Any '^' left after the code-block rewrite is turned back into the
                            // original fence.
                            messageText = messageAfterReplace.ToString().Replace("^", "```");
                        }
                        else
                        {
                            messageText = messageAfterReplace.ToString();
                        }
                    }
                }
            }

            // Revert link.
            correspondence.ForEachChat(_ =>
            {
                // Each GUID placeholder is replaced by the original bracketed text, so links come
                // back unchanged.
                messageText = messageText.Replace(_.Key, _.Value);
            });

            return messageText;
        }

    }
}
