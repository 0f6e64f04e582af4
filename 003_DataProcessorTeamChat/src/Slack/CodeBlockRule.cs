/*
 * Turns a triple-backtick fenced block into a preformatted element that holds the block's text as
 * a single text element.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class CodeBlockRule : IRule
    {
        List<IRule> _parsers = new List<IRule>();
        /// <summary>
        /// The lazy body stops at the first closing fence, so two fenced blocks in one message give
        /// two separate matches.
        /// </summary>
        Regex _codeBlockRegex = new Regex(@"```([\w\W]+?`*)\n*```", RegexOptions.Multiline);

        /// <summary>
        /// Adds a rule to the list and returns this rule, so calls can be chained.
        /// </summary>
        public IRule Allow(IRule parser)
        {
            _parsers.Add(parser);
            return this;
        }

        public MatchCollection Matches(string src)
        {
            return _codeBlockRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            // Trim removes backticks only at the two ends, so "```x\n```" gives "x\n", keeping the
            // newline before the closing fence.
            return new RichTextPreformattedElement()
            {
                Elements = new List<Element>() {
               new TextElement(){ Text=  match.Value.Trim('`')}
            }
            };
        }
    }
}
