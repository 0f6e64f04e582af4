/*
 * Turns an exported Slack file record into content for a target chat message. Deleted files and
 * emailed files add HTML to the message body, and other files become reference attachments whose
 * link and name come from a file-link conversion. Convert is the entry point: it reports Success,
 * Skipped or Failed through a CommonResult, and any exception inside it becomes Failed. The two
 * private helpers follow the same steps. They run FileLinkConverter, read a two-string tuple of
 * target URL and source URL, and replace the last path segment when the source URL is too long and
 * long-name truncation is enabled. GetFileFromUrl works on its own: it pulls a file id out of a
 * Slack file URL and exports that file.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.Wrapper.Common;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Util.Graph;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class ConvertFilesToAttachment : SlackBaseConverter, IConvert<Util.SlackOfflineAPI.Objects.File, RootMessage, IResult>
    {
        AveLogger _logger = AveLogger.GetInstance(typeof(ConvertFilesToAttachment));
        public ConvertFilesToAttachment()
        {

        }

        /// <summary>
        /// Changes the given message in place by appending to Body.Content or adding to
        /// Attachments. A message without a Body or Attachments list therefore throws, and that is
        /// reported as Failed.
        /// </summary>
        public IResult Convert(Util.SlackOfflineAPI.Objects.File file, RootMessage message)
        {
            try
            {
                // The deleted check comes before the permalink check, so a deleted file leaves a
                // visible note in the body instead of being dropped silently.
                if (file.IsDeleted())
                {
                    message.Body.Content += "<div>This file was deleted.</div>";
                    return new CommonResult() { Status = Status.Skipped };
                }
                if (string.IsNullOrEmpty(file.Permalink))
                {
                    // A file with no permalink leaves no trace in the message; only this debug
                    // line records it.
                    this._logger.Debug($"Current file will be filter out since the permalink is empty.FileName:{file.Name} file Id:{file.Id}");
                    return new CommonResult() { Status = Status.Skipped };
                }

                // Type detection runs on the same file object before GenerateFileNameEntity builds
                // the new name from it.
                FileNameManager.Instance.CaculateFileType(file);
                var (newName, changedEx) = FileNameManager.Instance.GenerateFileNameEntity(file, out var sizeBiggerThanLimit, out var nameWithAllowedChar);

                // The mode test ignores case. Email-mode files are downloaded and inlined into the
                // body, not attached.
                if (string.Equals(file.Mode, "email", StringComparison.OrdinalIgnoreCase))
                {
                    string bodyStr = "";
                    using (WebClient webClient = new WebClient())
                    {
                        byte[] bodyByte = null;
                        var retryHelper = new AveTaskRetryHelper(10, true);
                        // If the download never succeeds, bodyByte is null or the helper throws.
                        // Either way the code below throws and Convert returns Failed.
                        retryHelper.ExecuteWithRetryMechanism(() =>
                        {
                            bodyByte = webClient.DownloadData(file.UrlPrivateDownload);
                        });
                        bodyStr = Encoding.UTF8.GetString(bodyByte);
                    }
                    // The downloaded bytes are decoded as UTF-8 and appended to the HTML body as
                    // they are.
                    message.Body.Content += bodyStr;
                    return new CommonResult() { Status = Status.Success };
                }
                else
                {
                    // Only the extension is lowercased and any directory part is dropped, e.g. "Q3
                    // Plan.PDF" becomes "Q3 Plan.pdf".
                    newName = Path.GetFileNameWithoutExtension(newName) + Path.GetExtension(newName).ToLower();
                    var attachment = ConvertFileToAttachment(file, newName);
                    // The attachment is added only when it carries an Id. Otherwise a "cannot be
                    // found" note goes into the body and the file counts as Skipped.
                    if (attachment?.Id != null)
                    {
                        message.Attachments.Add(attachment);
                        return new CommonResult() { Status = Status.Success };
                    }
                    else
                    {
                        message.Body.Content += "<div>This file cannot be found</div>";
                        return new CommonResult() { Status = Status.Skipped };
                    }

                }
            }
            catch (System.Exception ex)
            {
                _logger.Error($"Failed to convert file attachment {file.Id}, Detail:{ex}");
                return new CommonResult() { Status = Status.Failed };
            }
        }

        private GraphMessageAttachment ConvertFileToAttachment(Util.SlackOfflineAPI.Objects.File file, string newName)
        {
            // The attachment id is derived from the team id joined with the file id, formatted as
            // a hyphenated GUID.
            Guid guid = (file?.TeamID + file?.Id).StringHash();

            var attachment = new GraphMessageAttachment()
            {
                Id = guid.ToString("D"),
                ContentType = "reference",
                ThumbnaiUrl = file?.UrlPrivate,
                Name = newName,
            };
            // An empty file id is only warned about; the attachment is still built and returned.
            if (string.IsNullOrEmpty(file?.Id))
            {
                _logger.Warn($"The file id is empty:{file?.Name}.");
            }

            var result = CommonConverter.Convert(file, new FileLinkConverter());
            // Extention holds a tuple whose Item1 is the target content URL and whose Item2 is the
            // source URL.
            Tuple<string, string> tuple = AveObjectUtility.ParseObject<Tuple<string, string>>(result.Extention);

            attachment.ContentUrl = tuple.Item1;
            string sourceUrl = tuple.Item2;
            // The name and link are rewritten only when the converted link differs from Slack's
            // private URL. Otherwise ContentUrl stays that URL and Name stays newName.
            if (!string.Equals(attachment.ContentUrl, file?.UrlPrivate, StringComparison.OrdinalIgnoreCase))
            {
                // Name becomes the last URL segment, e.g. ".../Shared/report.pdf" gives
                // "report.pdf".
                attachment.Name = attachment.ContentUrl.Substring(attachment.ContentUrl.LastIndexOf('/') + 1);

                if (sourceUrl.Length >= TCConstant.MaxOneDriveUrlLength && TCService.TCServiceDescriptor.TruncateLongFileName)
                {
                    attachment.Name = FileNameManager.Instance.EscapeLongPath(sourceUrl, "");
                    attachment.ContentUrl = attachment.ContentUrl.Substring(0, attachment.ContentUrl.LastIndexOf('/')).Trim('/') + "/" + attachment.Name;
                }
            }


            return attachment;
        }

        /// <summary>
        /// Builds inline image content from the file bytes. A failed download is only logged and
        /// leaves ContentBytes as an empty string.
        /// </summary>
        private GraphHostedContent ConvertFileToHostedContent(string guid, Util.SlackOfflineAPI.Objects.File file, string fileType)
        {
            string bodyStr = "";
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    byte[] imageByte = null;
                    var retryHelper = new AveTaskRetryHelper(10, true);
                    retryHelper.ExecuteWithRetryMechanism(() =>
                    {
                        imageByte = webClient.DownloadData(file.UrlPrivateDownload);
                    });


                    bodyStr = System.Convert.ToBase64String(imageByte);
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error($"Can not conver to hostconent,Name:{file.Id}.Reason:{ex}");
            }

            var thumbnailUrl = file.FormatName.Substring(file.FormatName.LastIndexOf(".") + 1);
            // ContentType drops the first character of fileType, so ".png" gives "image/png". An
            // empty fileType would throw.
            var hostedContent = new GraphHostedContent()
            {
                TemporaryId = guid,
                ContentBytes = bodyStr,
                ContentType = "image/" + fileType.Substring(1)
            };

            var result = CommonConverter.Convert(file, new FileLinkConverter());
            Tuple<string, string> tuple = AveObjectUtility.ParseObject<Tuple<string, string>>(result.Extention);

            hostedContent.SPUrl = tuple.Item1;
            string sourceUrl = tuple.Item2;

            // Unlike the attachment path, only SPUrl is shortened here; no name field is changed.
            if (!string.Equals(hostedContent.SPUrl, file.UrlPrivate, StringComparison.OrdinalIgnoreCase))
            {
                if (sourceUrl.Length >= TCConstant.MaxOneDriveUrlLength)
                {
                    string newName = "";
                    if (TCService.TCServiceDescriptor.TruncateLongFileName)
                    {
                        newName = FileNameManager.Instance.EscapeLongPath(sourceUrl, "");
                        hostedContent.SPUrl = hostedContent.SPUrl.Substring(0, hostedContent.SPUrl.LastIndexOf('/')).Trim('/') + "/" + newName;
                    }
                }
            }

            return hostedContent;

        }

        public IResult GetFileFromUrl(string url)
        {
            string fileId = "";
            List<Regex> list = new List<Regex>();
            list.Add(new Regex(@"/slack-files\.com/.*?-(?<fileId>.*?)-", RegexOptions.IgnoreCase));
            list.Add(new Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)/", RegexOptions.IgnoreCase));
            list.Add(new Regex(@"\.slack\.com/files-pri/.*?-(?<fileId>.*?)/", RegexOptions.IgnoreCase));
            list.Add(new Regex(@"\.slack\.com/files/.*?/(?<fileId>.*?)\?", RegexOptions.IgnoreCase));
            // Every match of every pattern overwrites fileId, so the last match wins. For
            // ".../files/U1/F2/pic.png", only the second pattern matches and yields "F2".
            foreach (Regex item in list)
            {
                foreach (var match in item.Matches(url))
                {
                    fileId = ((System.Text.RegularExpressions.Match)match).Groups["fileId"].Value;
                }
            }
            // Success returns the exported file link in Extention. No id, or no export, gives
            // Failed.
            if (!string.IsNullOrEmpty(fileId))
            {
                var fileLink = SlackFileLinkHandler.GetInstance().ExportSingelFileById(fileId);
                if (fileLink != null)
                {
                    return new CommonResult() { Status = Status.Success, Extention = fileLink };
                }
            }
            return new CommonResult() { Status = Status.Failed };
        }
    }

}
