/*
 * Provides one shared markdown-to-HTML converter that keeps the inherited pipeline but swaps in
 * its own rule sets. Block rules handle bullet lists and code blocks, and section rules handle
 * links and single-character emphasis.
 */
using Data.Processor.TeamChat.Slack;
using System;


namespace Data.Processor.TeamChat.GoogleChat
{
    public class GoogleMarkdown : SlackMarkdown
    {
        static readonly Lazy<GoogleMarkdown> _instance = new Lazy<GoogleMarkdown>(() => new GoogleMarkdown());
        public static GoogleMarkdown Instance()
        {
            return _instance.Value;
        }
        private  GoogleMarkdown() : base()
        {
            // The inherited rules are cleared first, so only the rules added below apply, in the
            // order they are added.
            _blockRules.Clear();
            _inSectionRules.Clear();
            _blockRules.Add(new BulletedListRule()); 
            _blockRules.Add(new CodeBlockRule());
            _inSectionRules.Add(new LinkRule());
            _inSectionRules.Add(new GoogleStyleRule());
        }
        public override string ToHtml(string text)
        {
            // Null or empty input is returned as is, without invoking the base conversion.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return base.ToHtml(text);
        }
    }
}
