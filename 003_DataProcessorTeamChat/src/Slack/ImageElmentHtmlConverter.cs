/*
 * Renders an image element as an inline 20 by 20 pixel img with rounded corners. The img markup is
 * passed as Span's first argument and the second argument is empty. The image URL and the alt text
 * are HTML-encoded, so a quote inside them is written as an entity and does not end the attribute.
 * The Element overload checks the type before casting.
 */
using System;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class ImageElmentHtmlConverter : IHtmlConverter<Element>, IHtmlConverter<ImageElment>
    {
        public HtmlTag Convert(ImageElment obj)
        {
            var tag = HtmlTag.Span($"<img " + $"style=\"" +
                                     "border-radius: 4px;" +
                                     "margin-left: 4px;" +
                                     "overflow: hidden;" +
                                     "width: 20px;" +
                                     "height: 20px;" +
                                     "background-repeat: no-repeat;" +
                                     "background-position: 50%;" +
                                     "background-size: cover;" +
                                     $"\" src=\"{System.Net.WebUtility.HtmlEncode(obj.ImageUrl)}\" alt=\"{System.Net.WebUtility.HtmlEncode(obj.AltText)}\">", "");
            return tag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is ImageElment, "Input should be ImageElment");
            return Convert(obj as ImageElment);
        }
    }
}
