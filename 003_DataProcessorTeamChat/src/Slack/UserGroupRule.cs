/*
 * Turns "<!subteam^id|name>" user-group mentions into user-group elements that hold only the id.
 */
using Util.SlackOfflineAPI.Objects;
using System.Text.RegularExpressions;

namespace Data.Processor.TeamChat.Slack
{
    public class UserGroupRule : IRule
    {
        /// <summary>
        /// The label needs at least one character, so "&lt;!subteam^X|&gt;" does not match at all.
        /// </summary>
        Regex _userGroupRegex = new Regex(@"<!subteam\^([^|>]+)(\|([^>]+))?>");

        public MatchCollection Matches(string src)
        {
            return _userGroupRegex.Matches(src);
        }

        public Element Parse(Match match)
        {
            return new UserGroupElement() { UserGroupId = match.Groups[1].Value };
        }
    }
}
