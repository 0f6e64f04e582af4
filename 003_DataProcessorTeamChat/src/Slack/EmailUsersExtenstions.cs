/*
 * Formats a list of mail users as one HTML table row, with the header in the first cell and each
 * user's original text in the second cell, escaped and ended by a semicolon.
 */
using Data.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public static class EmailUsersExtenstions
    {
        public static string ToHtml(this List<MailUser> users, string header)
        {
            if( users == null || users.Count==0 )
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            foreach (MailUser u in users)
            {
                // Empty angle-bracket pairs are removed before escaping, so 'Ann <>' yields 'Ann
                // ;' and 'Ann <id>' yields 'Ann &lt;id&gt;;'.
                sb.Append(u.Original.Replace("<>","").Replace("<","&lt;").Replace(">","&gt;")).Append(";");
            }

            return $"<tr><td style='padding-right:15px;min-width:50px;'>{header}</td><td>{sb}</td></tr>";
        }

        
    }
}
