/*
 * Turns one Slack message into a RootMessage whose HTML body, attachments and mentions lists are
 * ready for a Teams-style chat, and returns it in a CommonResult. Convert first collects
 * id-to-name replacements from the text and renders the body. For normal, thread-broadcast and
 * bot-response messages it then adds file links, notices or attachments, plus Slack attachments,
 * merging any replacements they return. Finally it strips marks, makes sure every attachment has
 * its tag in the body, applies all replacements and appends reaction chips. The public dictionary
 * field is rebuilt on each call and keeps the last message's replacements afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RalmeNo.GCommon;
using Data.Wrapper.SlackChat;
using Data.Wrapper.Teams.Common;
using Data.Wrapper.TeamChat;
using Util.Graph;
using Util.SlackOfflineAPI;
using Util.SlackOfflineAPI.Objects;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Data.Processor.TeamChat.Slack
{
    internal class MessageMessageConverter : IConvert<MessageBase, IResult>
    {
        
        private readonly AveLogger _logger = AveLogger.GetInstance(typeof(MessageMessageConverter));
        
        /// <summary>
        /// A single instance is reused for every file of every message this converter handles.
        /// </summary>
        private ConvertFilesToAttachment convertFilesToAttachment;

        /// <summary>
        /// Placeholder-to-text pairs applied to the body near the end of Convert. The field is
        /// replaced at the start of each call, and pairs from attachments overwrite text pairs that
        /// have the same key.
        /// </summary>
        public Dictionary<string, string> dictionary;

        private SCService scService;

        public MessageMessageConverter(SCService srcService)
        {
            convertFilesToAttachment = new ConvertFilesToAttachment();
            dictionary = new Dictionary<string, string>();

            scService = srcService;
        }

        /// <summary>
        /// No Use , rewrite logic in rootMessage
        /// </summary>
        [Obsolete]
        public Header CreateHeader(MessageBase msg, Util.SlackOfflineAPI.Objects.User user, Util.Graph.User destUser)
        {
            if (msg is BotMessage)
            {
                return new Header((msg as BotMessage)?.UserName, msg.Time, msg.Editor?.EditedTime);
            }

            // For non-bot messages the name is picked in this order: the mapped destination user's
            // display name, else the Slack display name, else the Slack real name.
            return new Header(
                destUser == null
                    ? (!string.IsNullOrEmpty(user?.Profile?.DisplayName)
                        ? user?.Profile?.DisplayName
                        : user?.Profile?.RealName)
                    : destUser.DisplayName, msg.Time, msg.Editor?.EditedTime);
        }

        public IResult Convert(MessageBase message)
        {
            try
            {
                // Text is read directly here, so a null message throws and ends in the Failed
                // result from the catch.
                dictionary = IdNameReplace.GetInstance(scService).GetCorrespondenceFromText(message.Text);

                var messageNode = new RootMessage
                {
                    Body = new MessageBody
                    {
                        Content = message?.ToHtml(scService),
                        ContentType = "html"
                    },
                    Attachments = new List<GraphMessageAttachment>(),
                    HostedContents = new List<Util.Graph.GraphHostedContent>(),
                    Mentions = new List<GraphMention>()
                };

                // Only these three types get file and attachment handling. Any other type keeps
                // just its rendered body, mark removal, replacements and reactions.
                if (message is NormalMessage || message is ThreadBroadcastMessage ||
                    message is SlackBotResponseMessage)
                {
                    NormalMessage normalMessage;

                    if (message is NormalMessage)
                    {
                        normalMessage = message as NormalMessage;
                        ReplaceConversationLink.GetInstance(scService).ReplaceConversationsLink(messageNode, 
                            normalMessage.Attachments);
                    }else if (message is SlackBotResponseMessage){
                        var botMessage = message as SlackBotResponseMessage;
                        // Bot responses are recast with text and attachments only, so their Files
                        // are never processed.
                        normalMessage = new NormalMessage
                        {
                            Text = botMessage.Text,
                            Attachments = botMessage.Attachments,
                        };
                        ReplaceConversationLink.GetInstance(scService).ReplaceConversationsLink(messageNode,
                            normalMessage.Attachments);
                    }
                    else
                    {
                        var threadMessage = message as ThreadBroadcastMessage;
                        // Thread broadcasts keep their files and attachments but skip the
                        // conversation-link pass that the other two types get.
                        normalMessage = new NormalMessage
                        {
                            Text = threadMessage.Text,
                            Files = threadMessage.Files,
                            Attachments = threadMessage.Attachments
                        };
                    }


                    // Branch order matters. External files come first, then the three notice
                    // cases, then non-archived or deleted files become attachments, and the rest
                    // (archived and not deleted) become plain links.
                    if (normalMessage.Files?.Count > 0)
                    {
                        foreach (var file in normalMessage.Files)
                        {
                            if (file.IsExternal)
                            {
                                var fileName = file.Title ?? file.Name;
                                var fileUrl = file.ExternalUrl ?? file.UrlPrivate;
                                var htmlFileName = System.Net.WebUtility.HtmlEncode(fileName);
                                var htmlFileUrl = System.Net.WebUtility.HtmlEncode(fileUrl);
                                // The body is parsed afresh for every external file, so anchors
                                // written for an earlier file are seen again here.
                                var messageContentDocument = new HtmlAgilityPack.HtmlDocument();
                                messageContentDocument.LoadHtml(messageNode.Body.Content);
                                var aList = messageContentDocument.DocumentNode.SelectNodes("//a");
                                var isInner = false;
                                if (aList != null)
                                {
                                    List<Regex> regexs = new List<Regex>();
                                    regexs.Add(new Regex(
                                        @"\.slack\.com/files/.*?/(?<fileId>.*?)(/|$)",
                                        RegexOptions.IgnoreCase));
                                    regexs.Add(new Regex(
                                        @"\.slack\.com/files-pri/.*?-(?<fileId>.*?)(/|$)",
                                        RegexOptions.IgnoreCase));
                                    regexs.Add(new Regex(
                                        @"\.slack\.com/files/.*?/(?<fileId>.*?)\?",
                                        RegexOptions.IgnoreCase));
                                    regexs.Add(new Regex(
                                        @"/slack-files\.com/.*?-(?<fileId>.*?)-",
                                        RegexOptions.IgnoreCase));
                                    foreach (var aNode in aList)
                                    {
                                        if (aNode.Attributes.Contains("href") &&
                                            !string.IsNullOrEmpty(aNode.Attributes["href"].Value))
                                        {
                                            // The href is compared with the raw URL, not the
                                            // HTML-encoded one. String Replace rewrites every
                                            // identical copy of this anchor's markup in the body.
                                            if (aNode.Attributes["href"].Value.Contains(fileUrl))
                                            {
                                                messageNode.Body.Content = messageNode.Body.Content.Replace(aNode.OuterHtml,
                                                    $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{htmlFileUrl}\" title=\"{htmlFileName}\">{htmlFileName}</a>");
                                                isInner = true;
                                            }
                                            else
                                            {
                                                // The first id of 1 to 12 characters stops both
                                                // loops. A longer id is left in fileId but fails the
                                                // checks, so the search moves on to the next
                                                // pattern. The id is not compared with this file's
                                                // Id, so any anchor that yields such an id is
                                                // rewritten to point at this external file.
                                                var fileId = "";
                                                foreach(var regex in regexs)
                                                {
                                                    foreach (var match in regex.Matches(aNode.Attributes["href"].Value))
                                                    {
                                                        fileId = ((Match)match).Groups["fileId"].Value;
                                                        if (!string.IsNullOrEmpty(fileId) && fileId.Length <= 12)
                                                        {
                                                            break;
                                                        }
                                                    }                                                
                                                    if (!string.IsNullOrEmpty(fileId) && fileId.Length <= 12)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (!string.IsNullOrEmpty(fileId) && fileId.Length <= 12)
                                                {
                                                    messageNode.Body.Content = messageNode.Body.Content.Replace(aNode.OuterHtml,
                                                        $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{htmlFileUrl}\" title=\"{htmlFileName}\">{htmlFileName}</a>");
                                                    isInner = true;
                                                }
                                                
                                            }
                                        }
                                    }
                                }

                                // No anchor in the body referred to the file, so its link is
                                // appended at the end.
                                if (!isInner)
                                {
                                    messageNode.Body.Content +=
                                        $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{htmlFileUrl}\" title=\"{htmlFileName}\">{htmlFileName}</a>";
                                }
                            }
                            else if (file.IsAccessDeniedFile())
                            {
                                // Files that cannot be fetched get a fixed notice in place of any
                                // link or attachment.
                                messageNode.Body.Content += $"<div><span style=\"font-weight: bold;\">This file isn't visible to you.</span><br>" +
                                                            $"This file is only visible to members of the conversation where it was originally shared</div>";
                            }
                            else if (file.IsNotFoundFile())
                            {
                                messageNode.Body.Content += "<div>This file was not found.</div>";
                            }
                            else if (file.IsHiddenByLimit())
                            {
                                messageNode.Body.Content +=
                                    "<div>This file is hidden because it was uploaded more than 90 days ago.</div>";
                            }
                            else if (!file.IsArchivedFile() || file.IsDeleted())
                            {
                                // A non-image file whose permalink or download URL already appears
                                // in the message text is skipped, since the text carries its link.
                                // Images and files whose PrettyType is email still become
                                // attachments, and a file with an empty Name counts as non-image.
                                if (!string.IsNullOrEmpty(file.Permalink))
                                {
                                    if (message.Text.Contains(file.Permalink) || (!string.IsNullOrEmpty(file.UrlPrivateDownload) && message.Text.Contains(file.UrlPrivateDownload)))
                                    {
                                        if (string.IsNullOrEmpty(file.Name) || !ImageHelper.IsImageFile(file.Name))
                                        {
                                            if (file?.PrettyType?.ToLower() != "email")
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }

                                // Uses the two-source overload, passing the file and the message
                                // being built to the shared ConvertFilesToAttachment.
                                CommonConverter.Convert(file, messageNode, convertFilesToAttachment);
                            }
                            else
                            {
                                // Both href and title hold the encoded URL, preferring ExternalUrl
                                // over UrlPrivate. The link text is the encoded Title, or Name
                                // when Title is null.
                                var linkUrl = System.Net.WebUtility.HtmlEncode(file.ExternalUrl ?? file.UrlPrivate);
                                var fileHtml = $"<a style=\"text-decoration:none;\" target=\"_blank\" rel=\"noreferrer noopener\" href=\"{linkUrl}\" title=\"{linkUrl}\">{System.Net.WebUtility.HtmlEncode(file.Title ?? file.Name)}</a>";
                                messageNode.Body.Content += fileHtml;
                            }
                        }
                    }

                    if (normalMessage.Attachments?.Count > 0)
                    {
                        foreach (var attachment in normalMessage.Attachments)
                        {
                            // The pairs returned for each attachment are merged into the field,
                            // with later keys overwriting earlier ones.
                            var returnDictionary =
                                ReplaceConversationLink.GetInstance(scService).AddAttachmentToRootMessage(attachment,
                                    messageNode, message);
                            foreach (var tcAttachment in returnDictionary)
                            {
                                dictionary[tcAttachment.Key] = tcAttachment.Value;
                            }
                        }
                    }
                }

                // Runs for every message type, before attachment tags are checked and replacements
                // applied.
                ReplaceConversationLink.GetInstance(scService).RemoveMark(messageNode);

                foreach (var graphMessageAttachment in messageNode.Attachments)
                {
                    // The check is an exact string match on the tag form written just below. A tag
                    // with different spacing or quoting is not recognised, and a second tag is
                    // appended.
                    if (!messageNode.Body.Content.Contains("<attachment id=\"" + graphMessageAttachment.Id +
                                                           "\"></attachment>"))
                    {
                        messageNode.Body.Content = messageNode.Body.Content + "<attachment id=\"" +
                                                   graphMessageAttachment.Id +
                                                   "\"></attachment>";
                    }
                }

                // Pairs run one after another over the whole body, so a replacement value that
                // contains another key can be rewritten by a later pair.
                foreach (var keyValuePair in dictionary)
                {
                    messageNode.Body.Content = messageNode.Body.Content.Replace(keyValuePair.Key, keyValuePair.Value);
                }

                // All reactions go inside one wrapping div. Each becomes an inline chip holding
                // the emoji, the count taken from reaction.Count, and a tooltip listing user
                // names.
                if (message.Reactions != null)
                {
                    var userUtil = new SlackUserUtility(scService);
                    messageNode.Body.Content += "<div style=\"margin-top: 5px;\">";
                    foreach (var reaction in message.Reactions)
                    {
                        // Shortcodes are looked up with surrounding colons, so the name thumbsup
                        // is looked up as :thumbsup:. Unknown shortcodes show as encoded text, and
                        // a known key with a null entry renders as nothing.
                        var key = ":" + reaction.Name + ":";
                        var emojiStr = String.Empty;
                        if (BuiltInEmoji.Instance.Emojis.ContainsKey(key))
                        {
                            emojiStr = BuiltInEmoji.Instance.Emojis[key]?.ToReactionHtmlString();
                        }
                        else
                        {
                            emojiStr = System.Net.WebUtility.HtmlEncode(key);
                        }

                        var emojiPeople = String.Empty;
                        // Names are joined with commas and no spaces, first user first, so users
                        // U1 and U2 give A,B. Any mapping result other than Failed replaces the
                        // fallback, and if its DataObject is null the Slack display name is used
                        // instead.
                        if (reaction.Users != null && reaction.Users.Count > 0)
                        {
                            var userInfo = userUtil.GetUser(reaction.Users[0], "", false, "", reaction.Users[0]);
                            var mappedUserResponse = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(scService.SlackChatService, userInfo.UserId, "");
                            var mappedUser = new Util.Graph.User() { DisplayName = userInfo.DisplayName };
                            if(mappedUserResponse.Result != Data.Wrapper.OperationResult.Failed)
                            {
                                mappedUser = mappedUserResponse.DataObject;
                            }
                            emojiPeople += mappedUser != null ? mappedUser.DisplayName : userInfo.DisplayName;
                            for (int i = 1; i < reaction.Users.Count; i++)
                            {
                                userInfo = userUtil.GetUser(reaction.Users[i], "", false, "", reaction.Users[i]);
                                mappedUserResponse = TCUserMappingHandler.Instance.GetSCMappedUser<TCErrorCode>(scService.SlackChatService, userInfo.UserId, "");
                                mappedUser = new Util.Graph.User() { DisplayName = userInfo.DisplayName };
                                if (mappedUserResponse.Result != Data.Wrapper.OperationResult.Failed)
                                {
                                    mappedUser = mappedUserResponse.DataObject;
                                }
                                emojiPeople += ("," + (mappedUser != null ? mappedUser.DisplayName : userInfo.DisplayName));
                            }
                        }

                        messageNode.Body.Content +=
                            $"<div title=\"{System.Net.WebUtility.HtmlEncode(emojiPeople)}\" style=\"margin-bottom: 4px;margin-right: 4px;font-size: 11px;line-height: 16px;padding: 4px 6px;align-items: center;vertical-align: middle;border-radius: 12px;background: #F3F2F1;display: inline-block;\">{emojiStr}<div style=\"padding: 0 1px 0 3px;font-weight: 700;color: #2C5B6E;display: inline-block;position: relative;top: -1px;margin-left: 2px;\">{reaction.Count}</div></div>";
                    }

                    messageNode.Body.Content += "</div>";
                }

                return new CommonResult() { Status = Status.Success, Extention = messageNode };
            }
            catch (Exception ex)
            {
                // Any exception is logged and ends the conversion with Failed and no Extention.
                _logger.Error($"Failed to convert message, Detail:{ex}");
                return new CommonResult() { Status = Status.Failed };
            }
        }
    }
}
