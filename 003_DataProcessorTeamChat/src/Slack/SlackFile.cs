/*
 * Plain data holders for Slack files. SlackFile pairs a path with its attachments, and each
 * attachment records an id, path, URL, name and size.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using System.Collections.Generic;
using System.IO;
using Util.SlackOfflineAPI.Objects;
using System.Security.Cryptography;
using File = Util.SlackOfflineAPI.Objects.File;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using Data.Processor.TeamChat.Slack;
using Util.Graph;
using System.Security.Policy;
using Newtonsoft.Json.Linq;
using Data.Wrapper.SlackChat;

namespace Data.Processor.TeamChat.Slack
{
    public class SlackFileAttachment
    {
        public string Id { get; set; }
        public string Path { get; set; }
        public string Url { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
    }
    public class SlackFile
    {
        public string Path { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can Add entries without checking for null first.
        /// </summary>
        public List<SlackFileAttachment> Attachments { get; set; } = new List<SlackFileAttachment>();
    }
}
