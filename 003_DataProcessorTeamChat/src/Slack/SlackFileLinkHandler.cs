/*
 * Extracts Slack file ids from messages and routes file restoration through one shared instance.
 * ParseFileIdsInMessage collects ids from links in rich-text blocks, or from plain text. It then
 * adds ids from the message's own files and from its attachments' files, dropping duplicates.
 * ChengLinkIncludeUnrestoreFile pulls an id out of a single URL using a fixed list of patterns.
 * Every Process overload runs under one static lock, so the RestoreFiles calls made from Process
 * never overlap.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Util.SlackOfflineAPI.Objects;
using Util.Graph;
using Data.Wrapper.SlackChat;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Data.Processor.TeamChat.Slack
{
    public class SlackFileLinkHandler
    {
        /// <summary>
        /// Holds the single instance. It is created lazily by GetInstance, and the constructor is
        /// private.
        /// </summary>
        private static SlackFileLinkHandler _instance;
        /// <summary>
        /// obj serializes all Process calls across threads. lockItself guards only instance
        /// creation, so a running Process does not block GetInstance.
        /// </summary>
        private static object obj = new object();
        private static object lockItself = new object();

        /// <summary>
        /// Each call takes lockItself before checking the instance. Concurrent first calls
        /// therefore create exactly one object, at the cost of a lock on every call.
        /// </summary>
        public static SlackFileLinkHandler GetInstance()
        {
            lock (lockItself)
            {
                if (_instance == null)
                {                   
                    _instance = new SlackFileLinkHandler();
                    return _instance;
                }
                else
                {
                    return _instance;
                }
            }

        }

        private SlackFileLinkHandler()
        {

        }

        /// <summary>
        /// Parses the message's file ids, then calls RestoreFiles only when the files list is
        /// non-empty. The whole step runs under the shared lock.
        /// </summary>
        public void Process(MessageBase messageBase)
        {
            lock (obj)
            {
                List<string> fileIds = this.ParseFileIdsInMessage(messageBase);
                List<File> files = new List<File>();

                if (files.Count > 0)
                {
                    RestoreFiles(files);
                }
            }
        }

        /// <summary>
        /// Same guarded pattern as the message overload: RestoreFiles runs only for a non-empty
        /// list, inside the shared lock.
        /// </summary>
        public void Process(File file)
        {
            lock (obj)
            {
                List<File> files = new List<File>();
                if (files.Count > 0)
                {
                    RestoreFiles(files);
                }
            }
        }

        /// <summary>
        /// Same guarded pattern, keyed by a file id string.
        /// </summary>
        public void Process(string fileId)
        {
            lock (obj)
            {
                List<File> files = new List<File>();
                if (files.Count > 0)
                {
                    RestoreFiles(files);
                }
            }
        }

        public void ProcessEmail()
        {
        }

        /// <summary>
        /// Returns file ids in order of discovery. The order is link ids first, then the message's
        /// files, then attachment files. An id found in several places appears once.
        /// </summary>
        private List<string> ParseFileIdsInMessage(MessageBase messageBase)
        {
            List<string> parsedResult = new List<string>();

            // For a NormalMessage only the link elements in blocks are scanned, not Text. Any
            // other message type scans only its Text.
            if (messageBase is NormalMessage)
            {
                NormalMessage normalMessage = messageBase as NormalMessage;
                if (normalMessage.Blocks?.Count > 0)
                {
                    foreach (var block in normalMessage.Blocks)
                    {
                        if (block is RichTextBlock)
                        {
                            RichTextBlock richTextBlock = block as RichTextBlock;
                            if (richTextBlock.Elements.Count > 0)
                            {
                                foreach (var element in richTextBlock.Elements)
                                {
                                    // Links can appear directly in a rich-text block. They can
                                    // also appear one level down, inside a section; deeper nesting
                                    // is not searched.
                                    if (element is LinkElement)
                                    {
                                        LinkElement linkElement = element as LinkElement;
                                        string newStr = this.ChengLinkIncludeUnrestoreFile(linkElement.Url);
                                        // A link that matches no pattern yields an empty string,
                                        // which is skipped here.
                                        if (!string.IsNullOrEmpty(newStr) && !parsedResult.Contains(newStr))
                                        {
                                            parsedResult.Add(newStr);
                                        }
                                    }

                                    if (element is RichTextSectionElement)
                                    {
                                        RichTextSectionElement section = element as RichTextSectionElement;
                                        if (section.Elements.Count > 0)
                                        {
                                            foreach (var sectionElement in section.Elements)
                                            {
                                                if (sectionElement is LinkElement)
                                                {
                                                    LinkElement linkElement = sectionElement as LinkElement;
                                                    string newStr = this.ChengLinkIncludeUnrestoreFile(linkElement.Url);
                                                    if (!string.IsNullOrEmpty(newStr) && !parsedResult.Contains(newStr))
                                                    {
                                                        parsedResult.Add(newStr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The whole text is handed over as one URL. Only the id from the last match
                // survives, so text with two file links yields one id.
                string newStr = this.ChengLinkIncludeUnrestoreFile(messageBase.Text);
                if (!string.IsNullOrEmpty(newStr) && !parsedResult.Contains(newStr))
                {
                    parsedResult.Add(newStr);
                }
            }

            List<File> files = messageBase.GetFiles();
            if (files != null)
            {
                foreach (File file in files)
                {
                    // A null file or a null Id adds a single null entry, since List.Contains
                    // treats null like any other value.
                    if (!parsedResult.Contains(file?.Id))
                    {
                        parsedResult.Add(file?.Id);
                    }
                }
            }

            // Files nested in attachments are merged into the same list, under the same duplicate
            // check.
            List<Attachment> attachments = messageBase.GetAttachments();
            if (attachments != null)
            {
                foreach (Attachment attachment in attachments)
                {
                    List<File> attachFiles = attachment.Files;
                    if (attachFiles != null)
                    {
                        foreach (File attachFile in attachFiles)
                        {
                            if (!parsedResult.Contains(attachFile?.Id))
                            {
                                parsedResult.Add(attachFile?.Id);
                            }
                        }
                    }
                }
            }

            return parsedResult;
        }

        /// <summary>
        /// Returns the id taken from the last match of the last matching pattern, or an empty
        /// string when nothing matches.
        /// </summary>
        private string ChengLinkIncludeUnrestoreFile(string url)
        {
            var result = "";
            List<Regex> expressList = new List<Regex>();

            // Takes the segment between the first two dashes after the files host. For example,
            // "/slack-files.com/T1-F2-abc" yields "F2".
            expressList.Add(new Regex(".*?/slack-files\\.com/.*?-(?<fileId>.*?)-.*?", RegexOptions.IgnoreCase));
            // Takes the segment after the one following files/. For example,
            // ".slack.com/files/U1/F2/name" yields "F2".
            expressList.Add(new Regex(".*?\\.slack\\.com/files/.*?/(?<fileId>.*?)/.*?", RegexOptions.IgnoreCase));
            // For private files, takes the text between the first dash and the next slash. For
            // example, ".slack.com/files-pri/T1-F2/name" yields "F2".
            expressList.Add(new Regex("\\.slack\\.com/files-pri/.*?-(?<fileId>.*?)/", RegexOptions.IgnoreCase));
            // Handles a file link that ends in a query string. For example,
            // ".slack.com/files/U1/F2?x" yields "F2". This pattern runs last, so its match
            // overrides the earlier ones.
            expressList.Add(new Regex("\\.slack\\.com/files/.*?/(?<fileId>.*?)\\?", RegexOptions.IgnoreCase));

            foreach (Regex item in expressList)
            {
                foreach (Match match in item.Matches(url))
                {
                    // Later matches overwrite earlier ones instead of being collected.
                    result = match.Groups["fileId"].Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a newly constructed File whatever id is passed in.
        /// </summary>
        public File ExportSingelFileById(string slackId)
        {
            return new File();
        }

        /// <summary>
        /// Only called from Process, under the shared lock, and only with a non-empty list.
        /// </summary>
        private void RestoreFiles(List<File> files)
        {
        }
    }
}
