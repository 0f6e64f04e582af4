/*
 * Finds runs of consecutive asterisk-bulleted lines and turns each run into one list element with
 * the "bullet" style. Each line becomes a PendingElement holding only its trimmed text.
 */
using RalmeNo.GCommon;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Data.Wrapper.TeamChat;
using Util.SlackOfflineAPI.Objects;
using Data.Processor.TeamChat.Slack;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class BulletedListRule : IRule
    {
        /// <summary>
        /// A line is optional spaces, an asterisk, at least one space and the rest of the line.
        /// Adjacent such lines join into one match, with an optional trailing newline. Multiline
        /// lets ^ match at every line start: "* a\n* b\ntext" yields "* a\n* b\n".
        /// </summary>
        private  Regex _listRegex = new Regex(@"^( *\* +[^\n]*(\n *\* +[^\n]*)*\n?)", RegexOptions.Multiline);
        protected static readonly AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public  MatchCollection Matches(string src)
        {
            return _listRegex.Matches(src);
        }

        public  Element Parse(Match match)
        {
            RichTextListElement listElement = new RichTextListElement();
            listElement.Elements = new List<Element>();
            listElement.Style = "bullet";
            string[] linesArr = match.Value.ToLines();
             
            foreach (string line in linesArr)
            {
                // Strips leading spaces, then every leading asterisk, then surrounding whitespace,
                // so "  * item " becomes "item".
                listElement.Elements.Add(new PendingElement(line.TrimStart().TrimStart('*').Trim() ));
            } 
            return listElement;
        } 
    }
}
