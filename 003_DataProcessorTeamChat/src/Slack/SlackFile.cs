using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.AzureBlob;
using System.Collections.Generic;
using System.IO;
using Util.SlackOfflineAPI.Objects;
using static Data.Wrapper.TeamChat.Objects.StorageTransferObject;
using Constants = Data.Wrapper.TeamChat.Constants;
using RalmeNo.GCommon.Util.Configuration;
using System.Security.Cryptography;
using RalmeNo.GCommon.Utility.Serializer;
using File = Util.SlackOfflineAPI.Objects.File;
using SettingCache = RalmeNo.GCommon.Util.Cache.Cache<string, string>;
using Data.Processor.TeamChat.Properties;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Data.Wrapper.Teams.Contract;
using Data.Wrapper.Teams.Objects;
using Data.Wrapper.Teams.Utility;
using RalmeNo.GCommon.Util.Aria2Utility;
using RalmeNo.GCommon.Export;
using Data.Processor.TeamChat.VoyagerHandler;
using System.Diagnostics.CodeAnalysis;
using Data.Wrapper.TeamChat.Objects;
using Data.Wrapper.Teams.Context;
using Data.Wrapper.O365UploadV2.Contracts;
using Data.Wrapper.O365UploadV2.Objects.Outlook;
using Data.Wrapper.TeamChat.Util;
using System.Collections.Concurrent;
using Data.Wrapper.TeamChat.MessageCardRender.Handler;
using Data.Wrapper.TeamChat.MessageCardRender.Structure;
using Data.Processor.TeamChat.Slack;
using Util.Graph;
using Util.Graph.Data;
using Util.Graph.Util;
using System.Security.Policy;
using Newtonsoft.Json.Linq;
using static RalmeNo.GCommon.Model.DataObject.Metadata;
using Data.Wrapper.SlackChat;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// One file tied to a message, with its Id, local Path, Url, Name and Size.
    /// </summary>
    public class SlackFileAttachment
    {
        public string Id { get; set; }
        public string Path { get; set; }
        public string Url { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
    }
    /// <summary>
    /// Groups the file attachments found under one Path. Attachments starts as an empty list, so it
    /// is null only if a caller assigns null.
    /// </summary>
    public class SlackFile
    {
        public string Path { get; set; }
        public List<SlackFileAttachment> Attachments { get; set; } = new List<SlackFileAttachment>();
    }
}
