// Stands in for Data.Wrapper.SlackChat.SCMember: a member of a Slack export conversation.
using System;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json;
using Util.SlackOfflineAPI.Objects;

namespace Data.Wrapper.SlackChat
{
    public class SCMember : DataItem
    {
        public SCMember(User user, SCChat parent)
        {
            CurrentChatUser = user;
            Parent = parent;
            SCService = parent.SCService;
            DataService = parent.SCService;
            Id = user.Id;
            UniqueId = parent.Id + "_" + user.Id;
            Name = string.IsNullOrEmpty(user.RealName) ? user.Name ?? user.Id : user.RealName;
            DisplayName = Name;
            UserPrincipalName = user.Profile?.Email;
            FullPath = parent.FullPath + "\\" + Name;
            DataType = (int)TCObjectLevel.Member;
        }

        [JsonIgnore]
        public SCChat Parent { get; }

        public string ParentUniqueId
        {
            get
            {
                return Parent.UniqueId;
            }
        }

        [JsonIgnore]
        public SCService SCService { get; }

        public User CurrentChatUser { get; }

        public string UserPrincipalName { get; set; }

        public bool IsChatUser
        {
            get
            {
                return string.Equals(Id, SCService?.Cache.ChatUser?.Id, StringComparison.OrdinalIgnoreCase);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", UserPrincipalName ?? Name, Id);
        }
    }
}
