using System;
using System.Net;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    class FileBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<FileBlock>
    {
        /// <summary>
        /// Builds a link that opens in a new tab. The title falls back to the file name when it is
        /// null.
        /// </summary>
        public HtmlTag Convert(FileBlock obj)
        {
            HtmlTag result = HtmlTag.Span("");
            // Title and href are HTML-encoded, so quotes or markup in a name or URL cannot break
            // out of the attributes.
            string title = WebUtility.HtmlEncode(obj.File.Title ?? obj.File.Name);
            // 1. For GCS download file user external_url. For SCS user url_private.
            // 2. If data is null, use url_private for legacy version of export data.
            string href = WebUtility.HtmlEncode(obj.File.ExternalUrl ?? obj.File.UrlPrivate);
            result.Value = $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{href}\" title=\"{title}\">{title}</a>";
            return result;
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is FileBlock, "Input should be FileBlock");

            return Convert(obj as FileBlock);
        }
    }
}
