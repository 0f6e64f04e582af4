/*
 * Rewrites the HTML of a Slack post file for display. Code tags become styled spans, and checklist
 * items become paragraphs with checkboxes, with checked ones struck through. Self-closed br tags
 * become plain br, then three string extensions tidy emoji, ordered lists and users, and every
 * anchor is passed to ReplaceFileContentLink. Null or empty input is treated as an empty string.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class PostFileFormatConvert : IConvert<string, string>
    {
        private readonly string postFileCodeStart = @"<code>";
        private readonly string postFileCodeEnd = @"</code>";
        private readonly string htmlCodeStart = @"<span style=""white - space:break-spaces; padding: 2px 3px 1px; border: 1px solid #D9D9D9; color:#e01e5a; font-family:Monaco,Menlo,Consolas,Courier New,monospace!important; font-size:12px; line-height:1.50001; font-variant-ligatures:none; word-break:normal; border-radius:3px"">";
        private readonly string htmlCodeEnd = @"</span>";
        private readonly string postFileCheckboxStartTrue = @"<li data-checked=""true"">";
        private readonly string postFileCheckboxStartFalse = @"<li data-checked=""false"">";
        private readonly string postFileCheckboxEnd = "</li>";
        private readonly string htmlCheckboxStartTrue = @"<p style=""text-decoration:line-through""><input type=""checkbox"" checked=""checked"">";
        private readonly string htmlCheckboxStartFalse = @"<p><input type=""checkbox"">";
        private readonly string htmlCheckboxEnd = "</p>";
        public string Convert(string postFile)
        {
            string content = String.IsNullOrEmpty(postFile) ? "" : postFile;
            content = content.Replace(postFileCodeStart, htmlCodeStart);
            content = content.Replace(postFileCodeEnd, htmlCodeEnd);
            // The tag strings are used as regex patterns. They contain no metacharacters, so they
            // match literally, but IgnoreCase also catches upper-case tags.
            Regex rgxStartTrue = new Regex(postFileCheckboxStartTrue, RegexOptions.IgnoreCase);
            Regex rgxStartFalse = new Regex(postFileCheckboxStartFalse, RegexOptions.IgnoreCase);
            Regex rgxEnd = new Regex(postFileCheckboxEnd, RegexOptions.IgnoreCase);
            // Each match converts one opening tag and then the first closing </li> found from just
            // after the converted opening tag. Checked items are done first, then unchecked ones.
            foreach (Match match in rgxStartTrue.Matches(content))
            {
                Match current = rgxStartTrue.Match(content);
                content = rgxStartTrue.Replace(content, htmlCheckboxStartTrue, 1, current.Index); 
                // Starting the search for the closing li tag after the new opening markup stops a
                // closing tag that sits before this item from being taken.
                content = rgxEnd.Replace(content, htmlCheckboxEnd, 1, current.Index + htmlCheckboxStartTrue.Length);
            }
            foreach (Match match in rgxStartFalse.Matches(content))
            {
                Match current = rgxStartFalse.Match(content);
                content = rgxStartFalse.Replace(content, htmlCheckboxStartFalse, 1, current.Index);
                content = rgxEnd.Replace(content, htmlCheckboxEnd, 1, current.Index + htmlCheckboxStartFalse.Length);
            }
            content = content.Replace(@"<br/>", @"<br>");
            content = content.TrimFileEmojiContent();
            content = content.TrimFileOrderList();
            content = content.ReplaceFileUser();
            HtmlDocument messageContentDocument = new HtmlDocument();
            messageContentDocument.LoadHtml(content);
            var aList = messageContentDocument.DocumentNode.SelectNodes("//a");
            if (aList != null)
            {
                foreach (var aNode in aList)
                {
                    // The link model's Url is the anchor's inner HTML, meaning its visible text
                    // rather than the href; Text is left empty.
                    var model = new LinkElement
                    {
                        Url = aNode.InnerHtml,
                        Text = string.Empty
                    };
                    // Anchors come from a parse made after the cleanups, and each node's original
                    // markup is the text looked up in content.
                    content = content.ReplaceFileContentLink(messageContentDocument, model, aNode.OuterHtml);
                }
            }
            return content;
        }   
    }
}
