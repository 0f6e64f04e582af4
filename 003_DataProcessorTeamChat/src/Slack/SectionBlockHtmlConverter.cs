/*
 * Renders a section block as a div with its text, then its fields as half-width cells, then its
 * accessory. When the section has both text and an image accessory, the text and image sit side by
 * side in one flex container, opened before the fields and closed after the accessory.
 */
using System;
using System.Linq;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class SectionBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<SectionBlock>
    {
        public HtmlTag Convert(SectionBlock obj)
        {
            HtmlTag result = HtmlTag.Div("");
            StringBuilder sb = new StringBuilder();


            // This condition must match the one below, because that one closes the two divs opened
            // here.
            if(obj.Text != null && obj.Accessory != null && obj.Accessory.Type.Equals("image"))
            {
                sb.Append("<div style=\"width=600px;display:flex;\"><div style=\"width=80%;display:block;\">"+obj.Text?.ToHtml(SlackService)+"</div>");                
            }
            else
            {
                sb.Append(obj.Text?.ToHtml(SlackService));
            }
            if (obj.Fields?.Count > 0)
            {
                foreach (var field in obj.Fields)
                {
                    // Each field's text is edited in place on the block before rendering; the scan
                    // replaces non-overlapping pairs, so 'a\n\n\nb' becomes 'a\n\nb'.
                    field.Text = field.Text.Replace("\n\n", "\n");
                    sb.Append("<div style=\"display:inline-block;vertical-align:top;width:50%\">"+field?.ToHtml(SlackService) + "</div>");
                }
            }

            if (obj.Text != null && obj.Accessory != null && obj.Accessory.Type.Equals("image"))
            {
                // The accessory's 20px inline size is enlarged to 88px for this layout, and only
                // that exact style text is matched.
                sb.Append("<div style=\"width=20%;display:block;\">" + obj.Accessory?.ToHtml(SlackService).Replace("width: 20px;height: 20px;", "width: 88px;height: 88px;") + "</div></div>");
            }

            else
            {
                // Any other accessory, or an image accessory on a section without text, is
                // appended after the fields unchanged.
                sb.Append(obj.Accessory?.ToHtml(SlackService));
            }

            result.Value = sb.ToString();
            return result;
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is SectionBlock, "Input should be SectionBlock");

            return Convert(obj as SectionBlock);
        }
    }
}
