/*
 * Placeholder element of type "pending" that carries raw text and a style until later parsing
 * replaces it.
 */
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class PendingElement : Element
    {
        public PendingElement() : base("pending")
        {

        }
        public PendingElement(string text) : this()
        {
            Text = text;
        }
        public new string Text { get; set; }

        /// <summary>
        /// Starts as a new TextStyle, so it is non-null unless something sets it to null.
        /// </summary>
        public TextStyle Style { get; set; } = new TextStyle();
    }
}
