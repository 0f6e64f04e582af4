/*
 * Turns user mentions into user elements, accepting both "<@id|name>" and a user URI form that
 * carries "id=".
 */
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class UserRule : IRule
    {
        Regex _userRegex = new Regex(@"<@([^|>]+)(\|([^>]*))?>|<slack://user\?.*?id=(.*?)\|.*?>");

        public MatchCollection Matches(string src)
        {
            return _userRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            // The first form fills group 1 and the second fills group 4, so group 1 is empty only
            // when the second form matched.
            return new UserElement()
            {
                UserId = string.IsNullOrEmpty(match.Groups[1].Value) ? match.Groups[4].Value : match.Groups[1].Value
            };
        }
    }
}
