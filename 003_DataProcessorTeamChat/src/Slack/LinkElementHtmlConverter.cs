/*
 * Turns a link element into HTML by trying three forms in order: a Slack file link, then a Slack
 * conversation link, then a plain anchor. FileTextFormat first builds the display text, taken from
 * the rich text section, the text or the URL, and wrapped in bold, italic, strike or code markup.
 * If a file id is found in the URL or the text and SlackService can load that file, the anchor
 * points at the path produced by FileLinkConverter. Failing that, a link not styled as code that
 * matches an archives URL becomes a mark token. Anything else becomes an anchor to the encoded
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using Constant = Util.SlackOfflineAPI.Constant;

namespace Data.Processor.TeamChat.Slack
{
    class LinkElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<LinkElement>
    {
        public HtmlTag Convert(LinkElement obj)
        {
            var tag = HtmlTag.Span("", "");

            // A link with neither text nor URL renders as an empty span.
            if (string.IsNullOrEmpty(obj.Text) && string.IsNullOrEmpty(obj.Url))
            {
                return tag;
            }

            var text = FileTextFormat(obj);

            var fileUrlResult = ReplaceSlackFileUrl(obj, text);

            // Only a successful file lookup is used here. A failed result also carries a plain
            // anchor, but it is ignored and processing continues.
            if (fileUrlResult.Status == Status.Success)
            {
                tag.Value = fileUrlResult.Extention as string;
                return tag;
            }

            // Code-styled links skip conversation matching and end up as ordinary anchors.
            if (obj.Style == null || obj.Style.Code == false)
            {
                var conversationUrlResult = ReplaceSlackConversationUrl(obj);
                if (conversationUrlResult.Status == Status.Success)
                {
                    tag.Value = conversationUrlResult.Extention as string;
                    return tag;
                }
            }

            var encodedUrl = System.Net.WebUtility.HtmlEncode(obj.Url);
            // The URL is encoded, but the text is inserted as it is, because it already contains
            // markup built by FileTextFormat.
            tag.Value = string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", encodedUrl, encodedUrl, text);

            return tag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is LinkElement, "Input should be LinkElement");
            return Convert(obj as LinkElement);
        }

        /// <summary>
        /// Looks for a message permalink, meaning ".slack.com/archives/" followed by a channel
        /// segment, then "/p" and 16 characters. The second pattern additionally requires a
        /// thread_ts query value ending at "&amp;". The last match over both patterns sets the id;
        /// for example, a segment "C01" gives "C01". The id only decides success, and the token
        /// carries the raw URL and text instead. Any exception yields Failed.
        /// </summary>
        private IResult ReplaceSlackConversationUrl(LinkElement obj)
        {
            try
            {
                string ConversationId = "";
                Regex channelRegex2 = new Regex("\\.slack\\.com/archives/(?<channelId>.*?)/p(?<msgTS>.{16})", RegexOptions.IgnoreCase);
                Regex channelRegex3 = new Regex("\\.slack\\.com/archives/(?<channelId>.*?)/p(?<replyTS>.{16})\\?thread_ts=(?<msgTs>.*?)\\&", RegexOptions.IgnoreCase);

                if (!string.IsNullOrEmpty(obj.Url))
                {
                    foreach (Match match in channelRegex2.Matches(obj.Url))
                    {
                        ConversationId = match.Groups["channelId"].Value;
                    }

                    foreach (Match match in channelRegex3.Matches(obj.Url))
                    {
                        ConversationId = match.Groups["channelId"].Value;
                    }
                }

                if (!string.IsNullOrEmpty(ConversationId))
                {
                    return new CommonResult()
                    {
                        Status = Status.Success,
                        Extention = $"<mark:<<{obj.Url}{(!string.IsNullOrEmpty(obj.Text) ? $"|DividingLine|{obj.Text}" : "")}>mark>>"
                    };
                }
                return new CommonResult()
                {
                    Status = Status.Failed,
                };
            }
            catch (Exception e)
            {
                return new CommonResult()
                {
                    Status = Status.Failed,
                };
            }
        }

        /// <summary>
        /// The plain anchor is built first, so every failure path can return it as Extention. The
        /// patterns are tried in list order. A non-empty id from a pattern replaces the previous
        /// one, and the loop stops at the first id of 12 characters or fewer. For example, a
        /// 20-character id from the first pattern is kept, but the loop goes on, and an
        /// 11-character id from a later pattern replaces it and ends the loop.
        /// </summary>
        private IResult ReplaceSlackFileUrl(LinkElement obj, string text)
        {
            var encodedUrl = System.Net.WebUtility.HtmlEncode(obj.Url);
            var html = string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", encodedUrl, encodedUrl, text);
            try
            {
                string FileId = "";
                List<Regex> fileRegexs = new List<Regex>();
                fileRegexs.Add(new Regex("\\.slack\\.com/files/.*?/(?<fileId>.*?)(/|$)", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("\\.slack\\.com/files-pri/.*?-(?<fileId>.*?)(/|$)", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("\\.slack\\.com/files/.*?/(?<fileId>.*?)\\?", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("/slack-files\\.com/.*?-(?<fileId>.*?)-", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("\\.slack\\.com/files-tmb/.*?-(?<fileId>.*?)-", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("\\.slack\\.com/files-pri/.*?-(?<fileId>.*?)-", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("\\.slack\\.com/docs/.*?/(?<fileId>.*?)(\\?focus_section_id=)", RegexOptions.IgnoreCase));
                fileRegexs.Add(new Regex("\\.slack\\.com/docs/.*?/(?<fileId>.*?)(/|$)", RegexOptions.IgnoreCase));

                foreach (var fileRegex in fileRegexs)
                {
                    FileId = string.IsNullOrEmpty(GetFileId(obj, fileRegex)) ? FileId : GetFileId(obj, fileRegex);

                    if (!string.IsNullOrEmpty(FileId) && FileId.Length <= 12)
                    {
                        break;
                    }
                }

                // Starts as a failure, so an empty id goes straight to the warning branch with
                // this message.
                OperationResponse<DataItem> file = new OperationResponse<DataItem>(null){ Result = OperationResult.Failed, Message = "Current link has no file."};

                if (!string.IsNullOrEmpty(FileId))
                    file = SlackService.InitializeProperties(new SCChatFile(FileId.Trim())).Result;

                // A failed or empty lookup logs a warning and returns Failed together with the
                // plain anchor.
                if (file.Result != OperationResult.Success || file.DataObject == null)
                {
                    _logger.Warn("Can't find the file by id " + FileId + ", link is:" + obj.Url + ", detail:" + file.Message);
                    return new CommonResult()
                    {
                        Status = Status.Failed,
                        Extention = html
                    };
                }
               
                var fileObj = (file.DataObject as SCChatFile).SlackFile;
                var isPersonalFavoritesFile = false;
                var isPostFile = false;
                FileNameManager.Instance.CaculateFileType(fileObj);//设置文件的type
                var (name, entity) = FileNameManager.Instance.GenerateFileNameEntity(fileObj, out isPersonalFavoritesFile, out isPostFile);
                // The converter's Extention is JSON for a pair of strings: Item1 is the link path
                // and Item2 is the full path.
                var url = AveJsonConvert.Deserialize<System.Tuple<string, string>>(CommonConverter.Convert(fileObj, new FileLinkConverter()).Extention);


                var filePath = url.Item1;
                var fileFullPath = url.Item2;
                // When the converted path differs from the private URL, the shown name becomes the
                // last path segment, so "a/b/report.pdf" gives "report.pdf". If the full path
                // reaches MaxOneDriveUrlLength and truncation is enabled, EscapeLongPath shortens
                // the name. That name then replaces the last segment, with the directory part
                // trimmed of slashes, so "/a/b/report.pdf" becomes "a/b/" plus the short name.
                if (fileObj.UrlPrivate != filePath)
                {
                    name = filePath.Substring(filePath.LastIndexOf('/') + 1);
                    if (fileFullPath.Length >= TCConstant.MaxOneDriveUrlLength && SlackBaseConverter.TCService.TCServiceDescriptor.TruncateLongFileName)
                    {
                        name = FileNameManager.Instance.EscapeLongPath(fileFullPath);
                        filePath = $"{filePath.Substring(0, filePath.LastIndexOf('/')).Trim('/')}/{name}";
                    }
                }
                var encodedFilePath = System.Net.WebUtility.HtmlEncode(filePath);
                // When the display text is itself a URI, the encoded file name is shown instead.
                // Otherwise the styled text is kept unencoded.
                if (text.IsUri())
                {
                    html = string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", encodedFilePath, encodedFilePath, System.Net.WebUtility.HtmlEncode(name));
                }
                else
                {
                    html = string.Format("<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{0}\" title=\"{1}\">{2}</a>", encodedFilePath, encodedFilePath, text);
                }
            }
            catch (Exception e)
            {
                return new CommonResult()
                {
                    Status = Status.Failed,
                    Extention = html,
                    Message = e.Message,
                    Exception = e
                };
            }
            return new CommonResult()
            {
                Status = Status.Success,
                Extention = html
            };
        }
        /// <summary>
        /// The text source is chosen in priority order: the rich text section rendered as HTML,
        /// then Text, then the URL. Styles wrap in the order bold, italic, strike, code, so code
        /// ends up outermost; bold plus code gives a code span around &lt;b&gt;x&lt;/b&gt;. With
        /// CodeStart and CodeEnd both set, all corners are rounded. CodeStart alone rounds the left
        /// side and drops the right border and padding. CodeMiddle drops both sides, and CodeEnd
        /// alone rounds the right side and drops the left border and padding.
        /// </summary>
        private string FileTextFormat(LinkElement obj)
        {
            string Text = "";

            if (string.IsNullOrEmpty(obj.Text) && string.IsNullOrEmpty(obj.Url))
            {
                return Text;
            }

            // date slack or url text is name
            Text = obj.RichTextSectionElement != null
                ? obj.RichTextSectionElement.ToHtml(SlackService) :
                string.IsNullOrEmpty(obj.Text) ? obj.Url : obj.Text;

            var boldStart = "<b>";
            var boldEnd = "</b>";
            var italicStart = "<i>";
            var italicEnd = "</i>";
            var strikethroughStart = "<s>";
            var strikethroughEnd = "</s>";
            var codeStart = "<span style=\"";
            var codeEnd = "</span>";
            if (obj.Style?.Bold == true)
            {
                Text = boldStart + Text + boldEnd;
            }
            if (obj.Style?.Italic == true)
            {
                Text = italicStart + Text + italicEnd;
            }
            if (obj.Style?.Strike == true)
            {
                Text = strikethroughStart + Text + strikethroughEnd;
            }
            if (obj.Style?.Code == true)
            {
                var style = "padding: 2px 3px 1px;border: 1px solid #D9D9D9;color: #e01e5a;font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;";
                if (obj.Style.CodeStart && obj.Style.CodeEnd)
                {
                    style += "border-radius: 3px;";
                }
                else if (obj.Style.CodeStart)
                {
                    style += "border-radius: 3px 0px 0px 3px;padding-right: 0;border-right: 0;";
                }
                else if (obj.Style.CodeMiddle)
                {
                    style += "padding-left: 0;border-left: 0;padding-right: 0;border-right: 0;";
                }
                else if (obj.Style.CodeEnd)
                {
                    style += "border-radius: 0px 3px 3px 0px;padding-left: 0;border-left: 0;";
                }
                Text = codeStart + style + "\">" + Text + codeEnd;
            }

            //发送邮件时的过滤
            Text = Text.Replace(Constant.MAIL_PREFIX, "");
            return Text;
        }
        /// <summary>
        /// Scans the URL first and then the text, and the last match wins. A match in the text
        /// therefore overrides one from the URL, while no match in the text keeps the URL's id. No
        /// match at all returns an empty string.
        /// </summary>
        private string GetFileId(LinkElement obj, Regex regex)
        {
            string FileId = "";
            if (obj.Url != null)
            {
                foreach (Match match in regex.Matches(obj.Url))
                {
                    FileId = match.Groups["fileId"].Value;
                }
            }

            if (obj.Text != null)
            {
                foreach (Match match in regex.Matches(obj.Text))
                {
                    FileId = match.Groups["fileId"].Value;
                }
            }
            return FileId;
        }
    }
}
