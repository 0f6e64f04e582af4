/*
 * Renders an image block as a div with its title HTML followed by an img. The image URL and alt
 * text are HTML-encoded, and the size is scaled to fit within 600 pixels on each side.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ImageBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<ImageBlock>
    {
        public HtmlTag Convert(ImageBlock obj)
        {
            StringBuilder red = new StringBuilder();
            red.Append(obj.Title?.ToHtml(SlackService));
            double imagewidth = (double)obj.ImageWidth;
            double imageheight = (double)obj.ImageHeight;
            // Width is capped first, keeping the aspect ratio, so 1200x900 becomes 600x450.
            if(imagewidth > 600)
            {
                imageheight = ((imageheight / imagewidth) * 600);
                imagewidth = 600;
            }
            // This check runs after the width cap so a tall image still fits: 400x1000 becomes
            // 240x600, and the int casts below then drop any fraction.
            if(imageheight > 600)
            {
                imagewidth = ((imagewidth / imageheight) * 600);
                imageheight = 600;
            }            
                
            return HtmlTag.Div($"{red.ToString()}<div><img src=\"{WebUtility.HtmlEncode(obj.ImageUrl)}\" alt=\"{WebUtility.HtmlEncode(obj.AltText)}\" height=\"{(int)imageheight}px\" width=\"{(int)imagewidth}px\"></div>");
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is ImageBlock, "Input should be ImageBlock");

            return Convert(obj as ImageBlock);
        }
    }
}
