/*
 * Converts Slack-style markup into a RichTextBlock element tree, and from it into HTML. The text
 * is first normalized, then the block rules split it into blocks, and any leftover text is wrapped
 * in section elements. Next, each in-section rule in turn rewrites every still-pending text
 * element in the tree. While the link pass runs, each link is swapped for a generated key; the
 * style pass later puts the link back with the styling of the text around it. Pending text that is
 * left over becomes plain text elements, and ToHtml renders the result through the service last
 * passed to Instance.
 */
using RalmeNo.GCommon.Utility;
using Data.Wrapper.SlackChat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class SlackMarkdown
    {
        /// <summary>
        /// One shared instance is built on first use, and every caller gets the same object.
        /// </summary>
        private static readonly Lazy<SlackMarkdown> _instance = new Lazy<SlackMarkdown>(() => new SlackMarkdown());

        private static SCService _service;

        public static SlackMarkdown Instance(SCService slackChatService)
        {
            // Each call overwrites the static service, so ToHtml on the shared instance uses
            // whichever service was passed most recently.
            _service = slackChatService;

            return _instance.Value;
        }

        /// <summary>
        /// Block rules run over the whole text first; in-section rules then run, in list order,
        /// over the pending fragments inside sections.
        /// </summary>
        protected List<IRule> _blockRules = new List<IRule>();
        protected List<IRule> _inSectionRules = new List<IRule>();

        protected SlackMarkdown()
        {
            // The order matters: LinkRule must come before StyleRule, because the style pass
            // resolves the link keys that the link pass left in the text.
            _blockRules.Add(new CodeBlockRule());
            _blockRules.Add(new QuoteRule());

            _inSectionRules.Add(new LineRule());
            _inSectionRules.Add(new LinkRule());
            _inSectionRules.Add(new StyleRule());
            _inSectionRules.Add(new UserRule());
            _inSectionRules.Add(new ChannelRule());
            _inSectionRules.Add(new UserGroupRule());
            _inSectionRules.Add(new DateRule());
            _inSectionRules.Add(new AtChannelRule());
            _inSectionRules.Add(new AtEveryoneRule());
            _inSectionRules.Add(new AtHereRule());
            _inSectionRules.Add(new EmojiRule());
            _inSectionRules.Add(new ColorRule());
        }

        public Block Parse(string text)
        {
            // Maps each generated GUID key to the link element it replaced; the LinkRule pass
            // fills it and the StyleRule pass reads it.
            Dictionary<string, LinkElement> linkElement = new Dictionary<string, LinkElement>();
            string src = PreProcess(text).Trim();
            List<Element> blocks = ParseBlocks(src);

            // Generat Tree
            ElementTreeNode rootNode = new ElementTreeNode(new BlockElement { Elements = blocks });

            // Parse In Section Elements
            foreach (var rule in _inSectionRules)
            {
                // Each rule is applied across the whole tree before the next rule starts, so later
                // rules only see fragments that are still pending.
                rootNode.Traverse(e => Parse(rule, e, linkElement));
            }

            // Any fragment no rule claimed becomes a plain text element that keeps its style.
            rootNode.Traverse(e =>
            {
                if (e is PendingElement)
                {
                    PendingElement pe = e as PendingElement;

                    return new List<Element>() { new TextElement { Style = pe.Style, Text = pe.Text } };
                }

                return new List<Element>() { e };
            });

            // Format Tree To Block
            Element rootElement = rootNode.ToElement();
            // If the root is not a BlockElement, the block ends up with null Elements.
            return new RichTextBlock { Elements = (rootElement as BlockElement)?.Elements };
        }

        /// <summary>
        /// Splits the whole text with each block rule in turn; elements already produced by an
        /// earlier rule pass through unchanged.
        /// </summary>
        private List<Element> ParseBlocks(string src)
        {
            List<Element> elements = new List<Element>()
            {
                new PendingElement(src)
            };
            List<Element> results = new List<Element>();

            // Parse Block Elements
            foreach (var rule in _blockRules)
            {
                foreach (var element in elements)
                {
                    results.AddRange(Parse(rule, element));
                }

                elements = results;
                results = new List<Element>();
            }

            // Pending Elements Convert To Section Element
            foreach (Element e in elements)
            {
                if (e is PendingElement)
                {
                    // Leftover pending text is wrapped in a section so that the in-section rules
                    // can reach it later.
                    results.Add(new RichTextSectionElement { Elements = new List<Element> { e } });
                }
                else
                {
                    results.Add(e);
                }
            }

            elements = results;

            return elements;
        }

        /// <summary>
        /// Returns the replacement list for one element: non-pending elements come back as they
        /// are, the style rule takes its own branch, and other rules cut the text around their
        /// matches.
        /// </summary>
        private List<Element> Parse(IRule rule, Element element, Dictionary<string, LinkElement> linkElement = null)
        {
            if (!(element is PendingElement))
            {
                return new List<Element>() { element };
            }

            List<Element> ret = new List<Element>();

            PendingElement text = AveObjectUtility.ParseObject<PendingElement>(element);
            string subText = string.Empty;
            int index = 0;

            /// Parse Style
            {
                StyleRule styleRule;

                // The style rule returns a section of styled pieces; if link keys were recorded,
                // each piece is scanned for them and split.
                if (AveObjectUtility.TryParseObject(rule, out styleRule))
                {
                    RichTextSectionElement style = AveObjectUtility.ParseObject<RichTextSectionElement>(styleRule.Parse(text.Text));

                    if (linkElement == null || linkElement.Count == 0)
                    {
                        ret.Add(style);
                    }
                    else
                    {
                        List<Element> rems = style.Elements;
                        style.Elements = new List<Element>();

                        foreach (var remItem in rems)
                        {
                            PendingElement remPen = AveObjectUtility.ParseObject<PendingElement>(remItem);

                            if (linkElement != null && linkElement.Keys.Where(k => remPen.Text.Contains(k)).Count() > 0)
                            {
                                string t = remPen.Text;
                                List<string> links = linkElement.Keys.Where(k => remPen.Text.Contains(k)).ToList();

                                // Keys are ordered by position so the text is cut front to back,
                                // e.g. "see K1 and K2" gives "see ", link1, " and ", link2.
                                links.Sort((x, y) => t.IndexOf(x).CompareTo(t.IndexOf(y)));

                                foreach (string l in links)
                                {
                                    int i = t.IndexOf(l);

                                    // Empty prefixes are skipped when a key sits at the very start
                                    // of the remaining text.
                                    if (i > 0)
                                    {
                                        style.Elements.Add(new PendingElement() { Style = remPen.Style, Text = t.Substring(0, i) });
                                    }

                                    // The restored link keeps its own flags and also takes bold,
                                    // code, italic and strike from the text it sat in.
                                    linkElement[l].Style = linkElement[l].Style == null ? new TextStyle() : linkElement[l].Style;
                                    linkElement[l].Style.Bold = linkElement[l].Style.Bold == true || remPen.Style.Bold == true;
                                    linkElement[l].Style.Code = linkElement[l].Style.Code == true || remPen.Style.Code == true;
                                    linkElement[l].Style.Italic = linkElement[l].Style.Italic == true || remPen.Style.Italic == true;
                                    linkElement[l].Style.Strike = linkElement[l].Style.Strike == true || remPen.Style.Strike == true;

                                    style.Elements.Add(linkElement[l]);
                                    // The text after the key is kept for the next key; it becomes
                                    // empty when the key ends the text.
                                    t = i + l.Length == t.Length ? string.Empty : t.Substring(i + l.Length);
                                }

                                if (!string.IsNullOrEmpty(t))
                                {
                                    style.Elements.Add(new PendingElement() { Style = remPen.Style, Text = t });
                                }
                            }
                            else
                            {
                                style.Elements.Add(remItem);
                            }
                        }

                        ret.Add(style);
                    }

                    return ret;
                }
            }

            /// Parse Element
            {
                foreach (Match match in rule.Matches(text.Text))
                {
                    if (rule is LinkRule && linkElement != null)
                    {
                        // Instead of splitting, the link match is replaced in place by a unique
                        // key, so later rules cannot break the link's text apart.
                        string id = Guid.NewGuid().ToString();

                        linkElement.Add(id, rule.Parse(match) as LinkElement);
                        text.Text = text.Text.Replace(match.Value, id);
                    }
                    else
                    {
                        // This takes the gap between the end of the previous match and the start
                        // of this one.
                        if (StringExtention.TrySubString(text.Text, index, match.Index - index, out subText))
                        {
                            PendingElement pre;

                            // For LineRule, a gap of just "\n" after a pending fragment that
                            // already ends in "\n" is appended to that fragment, so runs of blank
                            // lines stay together.
                            if (rule is LineRule && subText.Equals("\n") && ret.Count > 0
                                && ret[ret.Count - 1] is PendingElement
                                && AveObjectUtility.TryParseObject(ret[ret.Count - 1], out pre)
                                && pre.Text.EndsWith("\n"))
                            {
                                pre.Text += "\n";
                            }
                            else
                            {
                                ret.Add(new PendingElement(subText) { Style = text.Style });
                            }

                            index += subText.Length;
                        }

                        // A zero-length match adds no element and does not move the index.
                        if (match.Length > 0)
                        {
                            Element vMatch = rule.Parse(match);

                            if (vMatch is TextElement)
                            {
                                // Text produced by a rule inherits the style of the fragment it
                                // came from.
                                AveObjectUtility.ParseObject<TextElement>(vMatch).Style = text.Style;
                            }

                            ret.Add(vMatch);
                            index = match.Index + match.Length;
                        }
                    }
                }

                ///
                /// 对linkElement特殊处理，不将link之后的text加入，在Style Rule中解决
                /// 
                if (rule is LinkRule)
                {
                    // The whole text, now holding keys in place of links, is returned as one
                    // pending element with no style set here.
                    ret.Add(new PendingElement(text.Text)); return ret;
                }

                // Adds whatever text follows the last match.
                if (StringExtention.TrySubString(text.Text, index, text.Text.Length - index, out subText))
                {
                    ret.Add(new PendingElement(subText) { Style = text.Style });
                }
            }

            // The parent's bold, italic and strike flags are pushed down onto the pending
            // children; code is not passed on here.
            bool isbold = text.Style?.Bold == true;
            bool isItlaic = text.Style?.Italic == true;
            bool isStrike = text.Style?.Strike == true;

            /// Traverse Apply Style
            if (isbold || isItlaic || isStrike)
            {
                ret.ForEach(t =>
                {
                    if (t is PendingElement)
                    {
                        PendingElement p = t as PendingElement;

                        if (p.Style == null)
                        {
                            p.Style = new TextStyle();
                        }

                        ///
                        /// For Convert To Section Element, To Parse Other Rule
                        /// 
                        p.Style.Bold = p.Style.Bold == true || isbold;
                        p.Style.Italic = p.Style.Italic == true || isItlaic;
                        p.Style.Strike = p.Style.Strike == true || isStrike;
                    }
                });
            }

            return ret;
        }

        private string PreProcess(string text)
        {
            // CRLF is replaced before lone CR so that one Windows line break becomes one "\n"
            // rather than two.
            text = text.Replace("\r\n", "\n").Replace("\r", "\n");

            return text;
        }

        public virtual string ToHtml(string text)
        {
            // Uses the static service, so Instance must have been called first with the intended
            // service.
            return Parse(text).ToHtml(_service);
        }
    }
}
