// Stands in for Data.Wrapper.SlackChat.SCChatFile: a file shared in a Slack export conversation, with the name and permissions it gets in OneDrive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Data.Wrapper.TeamChat;
using Data.Wrapper.TeamChat.SPMT;
using Newtonsoft.Json;
using RalmeNo.Wrapper.Common;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Data.Wrapper.SlackChat
{
    public class SCChatFile : DataItem
    {
        private const string ReadRole = "Read";

        private const string EditRole = "Edit";

        public SCChatFile(string fileId)
        {
            Id = fileId;
            UniqueId = fileId;
            DataType = (int)TCObjectLevel.ChatFile;
        }

        public SCChatFile(File file, SCService service, SCChat chat) : this(file.Id)
        {
            Chat = chat;
            Initialize(file, service);
        }

        public File SlackFile { get; private set; }

        [JsonIgnore]
        public SCService SCService { get; private set; }

        [JsonIgnore]
        public SCChat Chat { get; }

        // The name the file gets in OneDrive: "name(file id).ext" when another file of the export took the name first.
        public string Name_Mig { get; private set; }

        // The OneDrive name already carries the file id.
        public bool NeedRename { get; private set; }

        public ChangedEx ChangedEx { get; private set; }

        // The Slack id of the user who shared the file.
        public string Owner { get; private set; }

        // A hash over the owner and the chat members the file is shared with: it changes when the permissions do.
        public string SecurityHashString { get; private set; }

        // The chat's members can open what was shared in it: the owner may edit it, the others read it.
        public List<AveRoleAssignmentInfo> RoleAssigns
        {
            get
            {
                return SharedWith()
                    .Select(memberId => new AveRoleAssignmentInfo { MemberLoginName = memberId, RoleName = string.Equals(memberId, Owner, StringComparison.OrdinalIgnoreCase) ? EditRole : ReadRole })
                    .ToList();
            }
        }

        public List<AveRoleInfo> RoleInfos
        {
            get
            {
                return new List<AveRoleInfo>
                {
                    new AveRoleInfo { Name = ReadRole, Description = "A member of the Slack conversation the file was shared in." },
                    new AveRoleInfo { Name = EditRole, Description = "The member who shared the file in the Slack conversation." }
                };
            }
        }

        internal void Initialize(File file, SCService service)
        {
            SlackFile = file;
            SCService = service;
            DataService = service;
            Owner = file.UserId;
            Name = string.IsNullOrEmpty(file.Name) ? file.Title ?? file.Id : file.Name;
            FileNameManager.Instance.CaculateFileType(file);
            (string nameInOneDrive, ChangedEx changedEx) = FileNameManager.Instance.GenerateFileNameEntity(file, out _, out _);
            NeedRename = service != null && !service.ClaimFileName(nameInOneDrive, file.Id);
            Name_Mig = NeedRename ? Path.GetFileNameWithoutExtension(nameInOneDrive) + "(" + file.Id + ")" + Path.GetExtension(nameInOneDrive) : nameInOneDrive;
            ChangedEx = NeedRename ? changedEx | ChangedEx.ChangedName : changedEx;
            FullPath = (Chat?.FullPath ?? service?.Cache.ChatUser?.FullPath ?? string.Empty) + "\\" + Name;
            SecurityHashString = Hash(string.Join(";", new[] { Owner }.Concat(SharedWith())));
        }

        // The chat's members, in a stable order.
        private IEnumerable<string> SharedWith()
        {
            return (Chat?.Members ?? new List<Util.SlackOfflineAPI.Objects.User>())
                .Select(member => member.Id)
                .OrderBy(memberId => memberId, StringComparer.OrdinalIgnoreCase);
        }

        private static string Hash(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }
    }
}
