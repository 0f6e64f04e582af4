/*
 * A rule finds regex matches in source text and turns each match into an Element.
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public interface IRule
    {
        MatchCollection Matches(string src);

        Element Parse(Match match);
    }
}
