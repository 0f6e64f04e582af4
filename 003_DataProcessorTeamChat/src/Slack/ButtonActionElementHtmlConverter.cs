/*
 * Renders a button action element as an HTML button whose label is the element's text converted
 * with the inherited SlackService. When a URL is present, the label is wrapped in a link that
 * opens in a new tab. The Element overload checks the type and then delegates here.
 */
using System;
using System.Net;
using System.Text;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ButtonActionElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<ButtonActionElement>
    {
        public HtmlTag Convert(ButtonActionElement obj)
        {
            // Temp, because send message with slack can't work well.
            HtmlTag htmlTag = HtmlTag.Span("", "");
            StringBuilder stringBuilder = new StringBuilder();
            // When Text is null, the null-conditional yields null, Append adds nothing, and the
            // button label is empty.
            stringBuilder.Append(obj.Text?.ToHtml(this.SlackService));
            if (!string.IsNullOrEmpty(obj.Url))
            {
                string url = WebUtility.HtmlEncode(obj.Url);
                // The encoded URL serves as both href and title. The Replace acts on the whole
                // string, so a link-colored style produced by the label's own HTML is switched to
                // black inside the button.
                htmlTag.Value = "<button type=\"button\">" + string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", url, url, stringBuilder).Replace("style=\"text-decoration:none; color:#6264a7;\"", "style=\"text-decoration:none; color:black;\"") + "</button>&nbsp";
            }
            else
            {
                htmlTag.Value = String.Format("<button type =\"button\">{0}</button>&nbsp", stringBuilder);
            }

            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ButtonActionElement, "Input should be ButtonActionElement");
            return Convert(obj as ButtonActionElement);
        }
    }
}
