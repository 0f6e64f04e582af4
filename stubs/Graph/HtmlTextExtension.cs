// Stands in for the chat utilities' ReplaceHtmlCharsChat: HTML-encodes a text placed into a message body (declared in Util.Graph, which every caller imports).
using System.Net;

namespace Util.Graph
{
    public static class HtmlTextExtension
    {
        public static string ReplaceHtmlCharsChat(this string text, bool encodeSpaces = false)
        {
            string encoded = WebUtility.HtmlEncode(text ?? string.Empty);
            return encodeSpaces ? encoded.Replace(" ", "&nbsp;") : encoded;
        }
    }
}
