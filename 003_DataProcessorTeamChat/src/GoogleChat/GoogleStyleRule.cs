/*
 * Replaces the inherited style patterns with single-character delimiters: `code`, ~strike~,
 * *strong* and _italic_. Each pattern matches the shortest non-empty span between its delimiters.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;
using Data.Processor.TeamChat.Slack;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GoogleStyleRule:StyleRule
    {
        public GoogleStyleRule():base()
        {
            _codeRegex = new Regex(@"`([^`]+?)`");
            _strikeRegex = new Regex(@"~([^~]+?)~");
            _strongRegex = new Regex(@"\*([^\*]+?)\*");
            _italicRegex = new Regex(@"_([^_]+?)_");
        }
    }
}
