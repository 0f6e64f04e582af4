/*
 * Turns Slack-style inline markup (backticks for code, tildes for strike, asterisks for bold,
 * underscores for italic) into a rich-text section of styled text pieces. Matches and
 * Parse(string) run the same four passes in a fixed order: code, bold, strike, italic. Each pass
 * accepts or rejects candidate spans and frames each accepted one with a GUID marker followed by
 * 's' before it and by 'e' after it. Code spans are swapped for a second GUID until all passes are
 * done, so later passes cannot style inside them. Parse(Match) and the end of Parse(string) then
 * walk the marked text, switching style flags at each marker and emitting PendingElement pieces.
 * Matches and Parse(Match) share the instance's matchStash, so a Match must be parsed by the same
 * instance that produced it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// https://api.slack.com/docs/message-formatting
    /// </summary>
    public class StyleRule : IRule
    {
        /// <summary>
        /// Code span: an opening backtick at the start of the text, after a non-word character or
        /// after an underscore, then the shortest run of non-backtick characters up to the next
        /// backtick. Unlike the other three patterns, it checks no character after the closing
        /// backtick.
        /// </summary>
        protected Regex _codeRegex = new Regex(@"(^|\W|_)`([^`]+?)`");

        /// <summary>
        /// Strike span between tildes. It has the same start boundary as code and a matching end
        /// boundary: end of text, a non-word character or an underscore. The boundary characters
        /// become part of Match.Value, which is why each pass trims the value back to the outermost
        /// marker.
        /// </summary>
        protected Regex _strikeRegex = new Regex(@"(^|\W|_)~([^~]+?)~($|\W|_)");

        /// <summary>
        /// Bold span between asterisks, bounded on both sides like strike; for " *b* " the whole
        /// value, both spaces included, is the match.
        /// </summary>
        protected Regex _strongRegex = new Regex(@"(^|\W|_)\*([^\*]+?)\*($|\W|_)");

        /// <summary>
        /// Italic span between underscores. Its boundaries leave out the underscore, which counts
        /// as a word character, so "a_b_c" yields no match while " _b_ " does.
        /// </summary>
        protected Regex _italicRegex = new Regex(@"(^|\W)_([^_]+?)_($|\W)");

        /// <summary>
        /// The marker GUID of Matches, which Parse(Match) reads back from each match.
        /// </summary>
        private readonly string matchStash = Guid.NewGuid().ToString();

        /// <summary>
        /// Combined pattern that Matches runs over the fully marked text: a strike, bold or italic
        /// marker at the start or after a space, at least two characters, then the closing marker.
        /// For strike the last inner character may not be a space, and for strike and bold the
        /// trailing \B means no word character may follow the closing marker. There is no code
        /// alternative.
        /// </summary>
        private Regex _allRegex = new Regex(@"(^| )~[^~]([^~]+?)[^ ]~\B|(^| )\*[^\*]([^\*]+?)\*\B|(^| )_[^_]([^_]+?)_");

        /// <summary>
        /// The four markup characters. A candidate span made only of these is rejected, and a
        /// boundary character from this list blocks a span that also contains it.
        /// </summary>
        private static List<string> Index = new List<string>() { "`", "~", "*", "_" };

        /// <summary>
        /// Characters allowed as the first character of a raw match: the boundary before the
        /// opening marker, or the marker itself when the span starts the text. Opening brackets are
        /// allowed here and closing ones only in EndIndex. Characters such as '@', '&amp;' or a
        /// quote are absent, so "@*b*" is left as text.
        /// </summary>
        private static List<string> StartIndex = new List<string>() { " ", "~", "!", "#", "$", "%", "^", "*", "(",
                                                                    "_", "-", "+", "=", "{", "[", ":", ";", "<",
                                                                    ",", ">", ".", "?", "/", "`"};

        /// <summary>
        /// Characters allowed as the last character of a raw match; the bold, strike and italic
        /// passes check this list, the code pass does not.
        /// </summary>
        private static List<string> EndIndex = new List<string>() { " ", "~", "!", "#", "$", "%", "^", "*", ")",
                                                                  "_", "-", "+", "=", "}", "]", ":", ";", "<",
                                                                  ",", ">", ".", "?", "/", "`"};

        /// <summary>
        /// Runs the four passes on src and returns the combined pattern's matches over the result.
        /// Inside each pass src is reassigned to a shrinking remainder, so a pass never rescans
        /// text it has already handled. The returned Match values contain matchStash markers and
        /// are meant for Parse(Match) on this same instance.
        /// </summary>
        public MatchCollection Matches(string src)
        {
            string stash = matchStash;
            // Rejected spans of the current pass, keyed by the span with the marker on both sides;
            // it is replaced with a new dictionary at the start of each later pass.
            Dictionary<string, string> stashes = new Dictionary<string, string>();
            // Code spans hidden behind their own GUID. They are kept for the whole call and
            // restored only after the italic pass, so bold, strike and italic never see inside
            // code.
            Dictionary<string, string> stashes1 = new Dictionary<string, string>();
            // Collects each pass's output: the pass consumes src from the front and appends the
            // processed prefix here.
            StringBuilder sb = new StringBuilder();

            MatchCollection matches = _codeRegex.Matches(src);
            // Each turn handles only the first match, cuts src past the span and reruns the
            // pattern on what is left; the loop ends when the remainder holds no candidate.
            for (; matches.Count != 0; matches = _codeRegex.Matches(src))
            {
                string first_match = "`";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                // matchIndex starts true only if the raw match holds some character other than the
                // four markers, so a value made only of markers, such as "`*`", stays rejected.
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                // A boundary character outside StartIndex rejects the span: "(`x`" passes and
                // "@`x`" does not. When the match starts the text, its first character is the
                // backtick itself, which is in the list.
                if (!StartIndex.Contains(matched_text.Substring(0, 1)))
                {
                    matchIndex = false;
                }

                // Cut the raw value down to the stretch from the first to the last backtick,
                // dropping the boundary characters: " `x`" becomes "`x`".
                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                // A backtick used as the boundary leaves a doubled marker at the front, and "``x`"
                // is trimmed to "`x`" here.
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                // A boundary character that is a different marker and also appears inside the span
                // rejects it. For "_`a_b`" the underscore before the code span also occurs inside
                // it, so the span is left as text.
                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                // The same rule applied to the last character of the raw value.
                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                if (matchIndex)
                {
                    // Accepts a span whose first and last characters are the same marker, or whose
                    // first character is not a marker.
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // The accepted code span is replaced by a fresh GUID between start and end
                        // sequences: "a `x*y*` b" becomes "a " + stash + "s" + guid + stash + "e"
                        // with " b" left over, so the bold pass cannot read "*y*".
                        string codeStash = Guid.NewGuid().ToString();
                        stashes1.Add(codeStash, matched_text);
                        sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + codeStash + stash + "e");
                        // Keep only the text after the span, or an empty string when the span ends
                        // the text. The span is located by its first occurrence in src.
                        src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                        continue;
                    }
                }

                // Rejected spans are copied out with the marker on both sides, and that wrapping
                // is undone after the loop, so the pass leaves them unchanged. The ContainsKey
                // check keeps Dictionary.Add from throwing when the same span is rejected twice.
                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
            }

            // Whatever follows the last match passes through unchanged.
            sb.Append(src);

            src = sb.ToString();
            
            sb = new StringBuilder();
            // Undo the wrapping of rejected spans, so only accepted spans stay framed.
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Puts a space on each side of a start sequence followed by a backtick, and of a
            // backtick followed by an end sequence. The last replacement step of the method
            // removes these spaces again.
            src = src.Replace(stash + "s`", " " + stash + "s` ")
                     .Replace("`" + stash + "e", " `" + stash + "e ");
            
            stashes = new Dictionary<string, string>();
            // Bold pass over the output of the code pass. It has the same structure as the code
            // pass, plus the extra checks below.
            matches = _strongRegex.Matches(src);
            for (; matches.Count != 0; matches = _strongRegex.Matches(src))
            {
                string first_match = "*";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                // Bold also requires the last raw character to be in EndIndex. In "*b*'s" the raw
                // match ends with a quote, so the span is left as text.
                if (!StartIndex.Contains(matched_text.Substring(0, 1)) || !EndIndex.Contains(matched_text.Substring(matched_text.Length - 1, 1)))
                {
                    matchIndex = false;
                }

                // Trim to the outermost asterisks, so " *b* " gives "*b*"; a doubled asterisk that
                // comes from a boundary is reduced just below.
                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                // The span must keep some text once asterisks, underscores and tildes are removed,
                // so "*_*" is left as text.
                if (!string.IsNullOrEmpty(matched_text.Replace(first_match, "").Replace("_", "").Replace("~", "")) & matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // Rejects only a span that both opens with "* " and closes with " *", such
                        // as "* b *". A space next to a start or end sequence does not count,
                        // because the padding step put it there.
                        if (!matched_text.StartsWith(first_match + " ") || matched_text.StartsWith(first_match + " " + stash) || !matched_text.EndsWith(" " + first_match) ||
                            matched_text.EndsWith(stash + "e " + first_match))
                        {
                            // Unlike code, the accepted span keeps its asterisks and is framed by
                            // the start and end sequences, so later passes can still style text
                            // inside it: "x *b* y" becomes "x " + stash + "s*b*" + stash + "e y".
                            sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + matched_text + stash + "e");
                            src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                            continue;
                        }
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";

            }
            sb.Append(src);

            src = sb.ToString();
            
            sb = new StringBuilder();
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Pads bold sequences: with G for the marker, "x Gs*b*Ge y" becomes "x  Gs* b *Ge  y".
            // In "*b*~s~" this puts a space between the end sequence's final 'e' and the tilde,
            // which the strike pattern needs before its opening marker.
            src = src.Replace(stash + "s*", " " + stash + "s* ")
                     .Replace("*" + stash + "e", " *" + stash + "e ");


            stashes = new Dictionary<string, string>();
            // Strike pass, run after bold over the padded text.
            matches = _strikeRegex.Matches(src);
            for (; matches.Count != 0; matches = _strikeRegex.Matches(src))
            {
                string first_match = "~";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                if (!StartIndex.Contains(matched_text.Substring(0, 1)) || !EndIndex.Contains(matched_text.Substring(matched_text.Length - 1, 1)))
                {
                    matchIndex = false;
                }

                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                // The emptiness test strips asterisks, underscores and tildes, so "~*~" is left as
                // text.
                if (!string.IsNullOrEmpty(matched_text.Replace("*", "").Replace("_", "").Replace("~", "")) & matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // Strike rejects a span only when it ends with " ~" that did not come from
                        // padding. A leading space is allowed, so "~ s~" is marked and "~s ~" is
                        // not.
                        if (!matched_text.EndsWith(" " + first_match) || matched_text.EndsWith(stash + "e " + first_match))
                        {
                            sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + matched_text + stash + "e");
                            src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                            continue;
                        }
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
            }
            sb.Append(src);

            src = sb.ToString();

            sb = new StringBuilder();
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Pads strike sequences the same way before the italic pass.
            src = src.Replace(stash + "s~", " " + stash + "s~ ")
                     .Replace("~" + stash + "e", " ~" + stash + "e ");


            //italic
            stashes = new Dictionary<string, string>();
            // Italic pass, the last of the four, run on text already marked for code, bold and
            // strike.
            matches = _italicRegex.Matches(src);
            for (; matches.Count != 0; matches = _italicRegex.Matches(src))
            {
                string first_match = "_";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                if (!StartIndex.Contains(matched_text.Substring(0, 1)) || !EndIndex.Contains(matched_text.Substring(matched_text.Length - 1, 1)))
                {
                    matchIndex = false;
                }

                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                if (!string.IsNullOrEmpty(matched_text.Replace("*", "").Replace("_", "").Replace("~", "")) & matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // If an underscore directly follows the span's first occurrence in the
                        // remaining text, the span goes to the rejection path below. Otherwise it
                        // is framed like bold and strike.
                        if (src.Length > src.IndexOf(matched_text) + matched_text.Length && src.Substring(src.IndexOf(matched_text) + matched_text.Length, 1).Equals("_"))
                        {
                        }
                        else
                        {
                            sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + matched_text + stash + "e");
                            src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                            continue;
                        }
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
            }
            sb.Append(src);

            src = sb.ToString();
            
            // Restore the rejected italic spans first, so that only accepted frames remain before
            // code text comes back.
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }


            // Code text returns only now, after every pass has run, so nothing inside it was ever
            // styled.
            foreach (var item in stashes1)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Removes the spaces added around code, bold and strike sequences, turning " Gs* "
            // back into "Gs*" and " *Ge " into "*Ge" (G the marker). Without this, "x *b* y" would
            // carry extra spaces into its text pieces. Italic sequences were never padded.
            src = src.Replace(" " + stash + "s` ", stash + "s`").Replace(" `" + stash + "e ", "`" + stash + "e").
            Replace(" " + stash + "s~ ", stash + "s~").Replace(" ~" + stash + "e ", "~" + stash + "e").
            Replace(" " + stash + "s* ", stash + "s*").Replace(" *" + stash + "e ", "*" + stash + "e");

            // The combined pattern runs on text that still contains the marker sequences, and the
            // returned Match values carry them for Parse(Match).
            return _allRegex.Matches(src);

        }

        /// <summary>
        /// Builds a rich-text section from one Match produced by Matches on this instance. It walks
        /// the value from left to right and emits the text between marker sequences as
        /// PendingElement pieces. It turns the code, strike, bold or italic flag on at each start
        /// sequence and off at each end sequence.
        /// </summary>
        public Element Parse(Match match)
        {
            string matchedText = match.Value;

            string stash = matchStash;

            RichTextSectionElement element = new RichTextSectionElement();
            element.Elements = new List<Element>();


            // Running style flags for the whole walk. Each emitted piece receives a copy, so later
            // toggles do not change earlier pieces.
            TextStyle style = new TextStyle();

            while (!string.IsNullOrEmpty(matchedText))
            {
                int index = matchedText.IndexOf(stash);

                // No marker is left, so the rest becomes one piece that has no Style object.
                if (index < 0)
                {
                    PendingElement textElement = new PendingElement() { Text = matchedText };
                    element.Elements.Add(textElement);
                    matchedText = string.Empty;
                }
                else if (index >= 0)
                {
                    // The character after the marker gives the kind of sequence: 's' opens a span,
                    // and anything else, the 'e' that Matches writes, closes one.
                    bool isStart = matchedText.Substring(index + stash.Length, 1).Equals("s");

                    // Before an end sequence the preceding character is the closing markup
                    // character, so it is left out of the text; before a start sequence the whole
                    // prefix is text. For "b*Ge" (G the marker) the piece is "b".
                    int len = index - (isStart ? 0 : 1);
                    // Adjacent sequences leave nothing between them, and no empty piece is added.
                    if (len > 0)
                    {
                        PendingElement textElement = new PendingElement() { Text = matchedText.Substring(0, len) };
                        textElement.Style = new TextStyle();
                        textElement.Style.Code = style.Code;
                        textElement.Style.Bold = style.Bold;
                        textElement.Style.Italic = style.Italic;
                        textElement.Style.Strike = style.Strike;
                        element.Elements.Add(textElement);
                    }

                    // For a start the markup character is read after the 's', and for an end just
                    // before the marker. Any other character changes no flag.
                    switch (isStart ? matchedText.Substring(index + stash.Length + 1, 1) : matchedText.Substring(index - 1, 1))
                    {
                        case "`":
                            style.Code = isStart;
                            break;
                        case "~":
                            style.Strike = isStart;
                            break;
                        case "*":
                            style.Bold = isStart;
                            break;
                        case "_":
                            style.Italic = isStart;
                            break;
                    }

                    // Skip the marker plus 's' and the opening markup character for a start, or
                    // the marker plus 'e' for an end. Tracing "Gs*b*Ge": the start sets Bold and
                    // leaves "b*Ge"; the end emits "b" in bold, clears Bold and leaves nothing.
                    if (matchedText.Length >= index + stash.Length + 2)
                    {
                        matchedText = matchedText.Substring(index + stash.Length + (isStart ? 2 : 1));
                    }
                    else
                    {
                        matchedText = string.Empty;
                    }


                }
            }

            // The section holds the pieces in text order.
            return element;
        }

        /// <summary>
        /// Performs the same four passes as Matches and the same walk as Parse(Match), but on the
        /// whole string in one call, so no Match is involved. Text after the last marker becomes a
        /// piece without Style. An empty string gives a section with no pieces, and a null one
        /// throws from the first Regex.Matches call.
        /// </summary>
        public Element Parse(string src)
        {
            // A marker made for this call only, so the result does not depend on this instance's
            // matchStash.
            string stash = Guid.NewGuid().ToString();
            Dictionary<string, string> stashes = new Dictionary<string, string>();
            Dictionary<string, string> stashes1 = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();

            // Code pass. Accepted spans are hidden behind a GUID held in stashes1 until after the
            // italic pass.
            MatchCollection matches = _codeRegex.Matches(src);
            for (; matches.Count != 0; matches = _codeRegex.Matches(src))
            {
                string first_match = "`";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                // Only the first character of the raw code match is checked against StartIndex.
                if (!StartIndex.Contains(matched_text.Substring(0, 1)))
                {
                    matchIndex = false;
                }

                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                if (matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // Each hidden code span gets its own GUID, so two identical code spans get
                        // distinct keys and stashes1.Add never meets a duplicate.
                        string codeStash = Guid.NewGuid().ToString();
                        stashes1.Add(codeStash, matched_text);
                        sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + codeStash + stash + "e");
                        src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                        continue;
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                // A rejected span goes out wrapped in the marker and is unwrapped right after the
                // loop.
                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
            }

            sb.Append(src);

            src = sb.ToString();
            sb = new StringBuilder();
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Padding step as in Matches; the replacements just before the walk remove it.
            src = src.Replace(stash + "s`", " " + stash + "s` ")
                     .Replace("`" + stash + "e", " `" + stash + "e ");

            stashes = new Dictionary<string, string>();
            // Bold pass, run on text where code content is already hidden.
            matches = _strongRegex.Matches(src);
            for (; matches.Count != 0; matches = _strongRegex.Matches(src))
            {
                string first_match = "*";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                // Boundary checks: the first raw character must be in StartIndex and the last in
                // EndIndex.
                if (!StartIndex.Contains(matched_text.Substring(0, 1)) || !EndIndex.Contains(matched_text.Substring(matched_text.Length - 1, 1)))
                {
                    matchIndex = false;
                }

                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                // A span left empty after removing asterisks, underscores and tildes is kept as
                // text.
                if (!string.IsNullOrEmpty(matched_text.Replace(first_match, "").Replace("_", "").Replace("~", "")) & matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // Same space rule as in Matches: "* b *" stays text, while "*b *" and "*
                        // b*" are marked.
                        if (!matched_text.StartsWith(first_match + " ") || matched_text.StartsWith(first_match + " " + stash) || !matched_text.EndsWith(" " + first_match) || 
                            matched_text.EndsWith(stash + "e " + first_match))
                        {
                            sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + matched_text + stash + "e");
                            src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                            continue;
                        }
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";

            }
            sb.Append(src);

            src = sb.ToString();
            sb = new StringBuilder();
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Padding gives the strike and italic patterns a non-word character next to bold
            // sequences.
            src = src.Replace(stash + "s*", " " + stash + "s* ")
                     .Replace("*" + stash + "e", " *" + stash + "e ");

            stashes = new Dictionary<string, string>();
            // Strike pass.
            matches = _strikeRegex.Matches(src);
            for (; matches.Count != 0; matches = _strikeRegex.Matches(src))
            {
                string first_match = "~";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                if (!StartIndex.Contains(matched_text.Substring(0, 1)) || !EndIndex.Contains(matched_text.Substring(matched_text.Length - 1, 1)))
                {
                    matchIndex = false;
                }

                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                if (!string.IsNullOrEmpty(matched_text.Replace("*", "").Replace("_", "").Replace("~", "")) & matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // A trailing " ~" rejects the span unless that space came from padding
                        // after an end sequence.
                        if (!matched_text.EndsWith(" " + first_match) || matched_text.EndsWith(stash + "e " + first_match))
                        {
                            sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + matched_text + stash + "e");
                            src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                            continue;
                        }
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
            }
            sb.Append(src);

            src = sb.ToString();
            sb = new StringBuilder();
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Strike padding, removed later together with code and bold padding.
            src = src.Replace(stash + "s~", " " + stash + "s~ ")
                     .Replace("~" + stash + "e", " ~" + stash + "e ");


            //italic
            stashes = new Dictionary<string, string>();
            // Italic pass, the last one; its accepted spans are not padded.
            matches = _italicRegex.Matches(src);
            for (; matches.Count != 0; matches = _italicRegex.Matches(src))
            {
                string first_match = "_";
                Match m = matches[0];
                string matched_text = m.Value;
                bool matchIndex = false;
                for (int i = 0; i < matched_text.Length; i++)
                {
                    if (!Index.Contains(matched_text.Substring(i, 1)))
                    {
                        matchIndex = true;
                        break;
                    }
                }

                if (!StartIndex.Contains(matched_text.Substring(0, 1)) || !EndIndex.Contains(matched_text.Substring(matched_text.Length - 1, 1)))
                {
                    matchIndex = false;
                }

                matched_text = m.Value.Substring(m.Value.IndexOf(first_match), m.Value.LastIndexOf(first_match) - m.Value.IndexOf(first_match) + 1);
                if (matched_text.StartsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(1);
                }

                if (matched_text.EndsWith(first_match + first_match))
                {
                    matched_text = matched_text.Substring(0, matched_text.Length - 1);
                }

                string prefix = m.Value.Substring(0, 1);
                if (Index.Contains(prefix) && !prefix.Equals(first_match) && matched_text.Contains(prefix))
                {
                    matchIndex = false;
                }

                string suffix = m.Value.Substring(m.Value.Length - 1, 1);
                if (Index.Contains(suffix) && !suffix.Equals(first_match) && matched_text.Contains(suffix))
                {
                    matchIndex = false;
                }

                if (!string.IsNullOrEmpty(matched_text.Replace("*", "").Replace("_", "").Replace("~", "")) & matchIndex)
                {
                    if (matched_text.Substring(0, 1).Equals(matched_text.Substring(matched_text.Length - 1, 1)) && Index.Contains(matched_text.Substring(0, 1)) || !Index.Contains(matched_text.Substring(0, 1)))
                    {
                        // An underscore directly after the span sends it to the rejection path.
                        if (src.Length > src.IndexOf(matched_text) + matched_text.Length && src.Substring(src.IndexOf(matched_text) + matched_text.Length, 1).Equals("_"))
                        {
                        }
                        else
                        {
                            sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + "s" + matched_text + stash + "e");
                            src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
                            continue;
                        }
                    }
                }

                if (!stashes.ContainsKey(stash + matched_text + stash))
                {
                    stashes.Add(stash + matched_text + stash, matched_text);
                }

                sb.Append(src.Substring(0, src.IndexOf(matched_text)) + stash + matched_text + stash);
                src = src.Length > src.IndexOf(matched_text) + matched_text.Length ? src.Substring(src.IndexOf(matched_text) + matched_text.Length) : "";
            }
            sb.Append(src);

            src = sb.ToString();
            // Unwrap the rejected italic spans.
            foreach (var item in stashes)
            {
                src = src.Replace(item.Key, item.Value);
            }


            // Bring back code text inside its frames. For "a `x*y*` b" the section then holds a
            // code-styled piece "x*y*" whose asterisks were never treated as bold.
            foreach (var item in stashes1)
            {
                src = src.Replace(item.Key, item.Value);
            }

            // Remove padding so the walk does not copy it into the text: otherwise "x *b* y" would
            // yield the pieces "x  " and " b " instead of "x " and "b".
            src = src.Replace(" " + stash + "s` ", stash + "s`").Replace(" `" + stash + "e ", "`" + stash + "e").
                Replace(" " + stash + "s~ ", stash + "s~").Replace(" ~" + stash + "e ", "~" + stash + "e").
                Replace(" " + stash + "s* ", stash + "s*").Replace(" *" + stash + "e ", "*" + stash + "e");


            // Walk the marked string as Parse(Match) does, using this call's marker.
            RichTextSectionElement element = new RichTextSectionElement();
            element.Elements = new List<Element>();

            TextStyle style = new TextStyle();

            // Each turn consumes text up to and including one marker sequence, or all remaining
            // text when no marker is left.
            while (!string.IsNullOrEmpty(src))
            {
                int index = src.IndexOf(stash);

                if (index < 0)
                {
                    PendingElement textElement = new PendingElement() { Text = src };
                    element.Elements.Add(textElement);
                    src = string.Empty;
                }
                else if (index >= 0)
                {
                    // An 's' after the marker opens a span, and the 'e' of an end sequence closes
                    // it.
                    bool isStart = src.Substring(index + stash.Length, 1).Equals("s");

                    // For an end sequence, the character just before the marker is the closing
                    // markup character and is not copied into the text.
                    int len = index - (isStart ? 0 : 1);
                    if (len > 0)
                    {
                        PendingElement textElement = new PendingElement() { Text = src.Substring(0, len) };
                        textElement.Style = new TextStyle();
                        textElement.Style.Code = style.Code;
                        textElement.Style.Bold = style.Bold;
                        textElement.Style.Italic = style.Italic;
                        textElement.Style.Strike = style.Strike;
                        element.Elements.Add(textElement);
                    }

                    // The flag to change is chosen from the markup character next to the marker.
                    // It is set true on a start and false on an end, so nested spans such as bold
                    // around strike keep both flags until each one closes.
                    switch (isStart ? src.Substring(index + stash.Length + 1, 1) : src.Substring(index - 1, 1))
                    {
                        case "`":
                            style.Code = isStart;
                            break;
                        case "~":
                            style.Strike = isStart;
                            break;
                        case "*":
                            style.Bold = isStart;
                            break;
                        case "_":
                            style.Italic = isStart;
                            break;
                    }

                    // Advance past the sequence: the marker plus two characters for a start, or
                    // the marker plus one for an end. A sequence at the very end empties the
                    // string and ends the loop.
                    if (src.Length >= index + stash.Length + 2)
                    {
                        src = src.Substring(index + stash.Length + (isStart ? 2 : 1));
                    }
                    else
                    {
                        src = string.Empty;
                    }


                }
            }

            // With no markup in src, the section holds a single piece with the whole text.
            return element;

        }
    }
}
