/*
 * Holds an HTML fragment as three strings (start tag, inner value and end tag), which converters
 * create through the factory methods and ToString joins in that order. Value stays settable, so a
 * converter can create an empty tag first and fill it from a StringBuilder later.
 */
namespace Data.Processor.TeamChat.Slack
{
    public class HtmlTag
    {
        public string StartTag { get; set; }
        public string Value { get; set; }
        public string EndTag { get; set; }

        public static HtmlTag Empty()
        {
            return new HtmlTag()
            {
                StartTag = "",
                Value = "",
                EndTag = "",
            };
        }

        public static HtmlTag Div(string value = "")
        {
            return new HtmlTag()
            {
                StartTag = "<div>",
                Value = value,
                EndTag = "</div>",
            };
        }

        /// <summary>
        /// The style string goes inside single quotes exactly as given; with the default empty
        /// style the start tag is &lt;span style=''&gt;.
        /// </summary>
        public static HtmlTag Span(string value = "", string style = "")
        {
            return new HtmlTag()
            {
                StartTag = "<span style='" + style + "'>",
                Value = value,
                EndTag = "</span>",
            };
        }

        /// <summary>
        /// indexString becomes the id attribute of the at tag and defaults to "0"; value is placed
        /// between the tags unchanged.
        /// </summary>
        public static HtmlTag At(string value, string indexString = "0")
        {
            return new HtmlTag()
            {
                StartTag = "<at id=\"" + indexString + "\">",
                Value = value,
                EndTag = "</at>",
            };
        }

        public override string ToString()
        {
            return $"{this.StartTag}{this.Value}{this.EndTag}";
        }
    }
}
