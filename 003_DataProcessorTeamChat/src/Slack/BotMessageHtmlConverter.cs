/*
 * Turns a bot message into one HTML div built from its blocks or markdown text, followed by its
 * attachments. Convert(BotMessage) assembles the HTML string first. ReplaceUser then rewrites
 * every "<@...>" mention in the finished string as a colored span that holds a display name. It
 * relies on GetUserIds, which walks the string recursively to collect the text of each mention.
 * The MessageBase overload lets a caller that only knows the base type reach the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Bot Massage convert class
    /// </summary>
    public class BotMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<BotMessage>
    {
        /// <summary>
        /// Convert Normal Message
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(BotMessage obj)
        {
            HtmlTag messageTag = HtmlTag.Div(@"");

            //Message
            StringBuilder messageStringBuilder = new StringBuilder();

            //Message content
            var messageText = obj.Text;
            // Content is built only when there is text or at least one block; otherwise
            // messageText keeps obj.Text (null or empty), and appending that adds nothing.
            if (!string.IsNullOrEmpty(obj.Text) || (obj.Blocks != null && obj.Blocks.Count > 0))
            {
                // Blocks take priority over Text: when any block is present, Text is used only as
                // the fallback below.
                if (obj.Blocks != null && obj.Blocks.Count > 0)
                {
                    messageText = string.Empty;

                    // count is the block's position in the list and goes up for every block,
                    // styled or not, so a SectionBlock that follows any other block gets the top
                    // margin.
                    var count = 0;
                    foreach (var item in obj.Blocks)
                    {
                        // A null block gives a null string, which adds nothing when appended.
                        var convertedStr = item?.ToHtml(this.SlackService);

                        var tagStr = string.Empty;

                        if (item is SectionBlock)
                        {
                            // Only the first block, when it is a section, gets no top margin;
                            // later sections get 8px above them.
                            if (count == 0)
                            {
                                tagStr = "<div style=\"margin-bottom: 4px;\">";
                            }
                            else
                            {
                                tagStr = "<div style=\"margin-top: 8px;margin-bottom: 4px;\">";
                            }
                        }
                        else if (item is ContextBlock)
                        {
                            tagStr = "<div style=\"margin-top: 4px;margin-bottom: 4px;\">";
                        }

                        // Only output that starts with a bare "<div>" is restyled: for the first
                        // SectionBlock, "<div>Hi</div>" becomes "<div style=\"margin-bottom:
                        // 4px;\">Hi</div>", because Substring(5) drops exactly the five characters
                        // of "<div>".
                        if (!string.IsNullOrEmpty(tagStr) && !string.IsNullOrEmpty(convertedStr) && convertedStr.StartsWith("<div>"))
                        {
                            convertedStr = tagStr + convertedStr.Substring(5);
                        }

                        messageText += convertedStr;

                        count++;
                    }

                    // When the blocks render to nothing, the raw Text is used as it is, without
                    // markdown conversion.
                    if (string.IsNullOrEmpty(messageText))
                    {
                        messageText = obj.Text;
                    }
                }
                else
                {
                    // With no blocks, the text goes through the same mrkdwn-to-HTML path that the
                    // other converters use.
                    messageText = new MarkdownText() { Text = messageText, Type = @"mrkdwn" }?.ToHtml(this.SlackService);
                }
            }
            messageStringBuilder.Append(messageText);

            //Attachments
            if (obj.Attachments?.Count > 0)
            {
                foreach (var item in obj.Attachments)
                {
                    // Each attachment is rendered with a new RootMessage and added after the body,
                    // so the mention pass below also rewrites mentions found in attachments.
                    messageStringBuilder.Append(ReplaceConversationLink.GetInstance(this.SlackService).GetAttachmentText(item, false, new RootMessage()));
                }
            }

            var finalMessageString = messageStringBuilder.ToString();

            var newUserSpan = "<span style=\"color: #6264a7\">{0}</span>";

            // Mentions are replaced last, after all parts are joined, so the pass sees block HTML,
            // markdown output and attachment text together.
            messageTag.Value = ReplaceUser(newUserSpan, finalMessageString);

            return messageTag;
        }


        #region Private methods

        /// <summary>
        /// Replace user also support "<@userId>  <@userId>  <@userId>" this kind situation
        /// </summary>
        /// <param name="userSpan">span convert on the teams</param>
        /// <param name="messageText">slack message text</param>
        /// <returns></returns>
        private string ReplaceUser(string userSpan, string messageText)
        {
            //Get userIdList 
            var userIDs = GetUserIds(messageText);

            // If an ID appears twice in the list, the first Replace already rewrites every
            // occurrence, so the second pass finds nothing to replace.
            foreach (var userIdstr in userIDs)
            {
                var matchConvert = userIdstr;
                var realUserId = userIdstr;

                //Some userId is <@{useId|displayName}>
                if (userIdstr.Contains("|"))
                {
                    // For "U1|bob", realUserId is "U1"; the full "U1|bob" still forms the searched
                    // text "<@U1|bob>".
                    realUserId = userIdstr.Substring(0, userIdstr.IndexOf("|"));
                    matchConvert = userIdstr.Substring(userIdstr.IndexOf("|") + 1);
                }

                // The display name is looked up by the ID part alone.
                matchConvert = GetDestDisplayName(realUserId);

                // When the resolved name equals the captured text (ignoring case), the mention is
                // left unchanged.
                if (!matchConvert.Equals(userIdstr, StringComparison.InvariantCultureIgnoreCase))
                {
                    //Replace <@{useId}> or <@{useId}|{nickName}> to matchConvert
                    messageText = messageText.Replace(string.Format("<@{0}>", userIdstr), string.Format(userSpan, matchConvert.ReplaceHtmlCharsChat()));
                }
            }

            return messageText;
        }

        /// <summary>
        /// Get all user Ids
        /// </summary>
        /// <param name="messagetext"></param>
        /// <returns></returns>
        private List<string> GetUserIds(string messagetext)
        {
            List<string> userIdList = new List<string>();

            // Each call handles the first "<@" that has a ">" after it, then recurses on the rest
            // of the string; recursion stops when no such pair remains.
            if (messagetext.IndexOf("<@") >= 0 && messagetext.IndexOf(">", messagetext.IndexOf("<@")) > -1)
            {
                var headIndex = messagetext.IndexOf("<@");
                var tailIndex = messagetext.IndexOf(">", headIndex);

                // For "hi <@U1> x", headIndex is 3 and tailIndex is 7, so Substring(5, 2) gives
                // "U1".
                var userIDStr = messagetext.Substring(headIndex + 2, tailIndex - headIndex - 2);

                // A span that holds another "<@", as in "<@a <@b>", is dropped whole, and the
                // search goes on after its ">".
                if (!userIDStr.Contains("<@") && !userIDStr.Contains(">"))
                {
                    userIdList.Add(userIDStr);
                }

                var nextIndexStr = messagetext.Substring(tailIndex + 1);

                userIdList.AddRange(GetUserIds(nextIndexStr));
            }

            return userIdList;
        }
        #endregion

        /// <summary>
        /// Convert attachment 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public HtmlTag Convert(MessageBase obj)
        {
            // The type test goes to CodeContract.Require before the as-cast, so the typed overload
            // is meant to receive a BotMessage.
            CodeContract.Require(obj is BotMessage, "Input shoule be BotMessage");
            return this.Convert(obj as BotMessage);
        }
    }
}
