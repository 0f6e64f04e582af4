// Stands in for Data.Wrapper.TeamChat.TCGlobalCache: a service's view of its tenant (users, chat user, service account, mapped chats) and the job-wide precheck state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Data.Wrapper.Teams;
using RalmeNo.Wrapper.Common;
using Util.Graph;

namespace Data.Wrapper.TeamChat
{
    public partial class TCGlobalCache : GlobalCache
    {
        private readonly TCService service;

        public TCGlobalCache(TCService service)
        {
            this.service = service;
            Placeholder = new Lazy<User>(() => ServiceAccount);
        }

        public static string SourceUserId { get; set; }

        public static string DestinationUserId { get; set; }

        public static string SourceTenantId { get; set; }

        public static string DestinationTenantId { get; set; }

        public static string ErrorMessage { get; set; }

        public static string JobFolder { get; set; }

        public static string EncryptionKey { get; set; }

        public override IReadOnlyList<User> Users
        {
            get
            {
                return service.Store.Users;
            }
        }

        public string TenantId
        {
            get
            {
                return service.Store.TenantId;
            }
        }

        public TCChatUser ChatUser { get; set; }

        public User ServiceAccount
        {
            get
            {
                return FindUser(service.Store.ServiceAccountId) ?? ChatUser?.User;
            }
        }

        public Lazy<User> Placeholder { get; }

        public IAveWeb UserSite { get; set; }

        public static object GetResponseReport()
        {
            return new OperationResponse(new ErrorCodeCenter("TC-0100", ErrorMessage, "TC_PrecheckFailed"));
        }

        public Task<TCChat> GetMappedChatAsync(string srcChatId)
        {
            string destChatId = MappedChatId(srcChatId);
            Util.Graph.Chat chat = destChatId == null ? null : service.Store.FindChat(destChatId);
            return Task.FromResult(chat == null ? null : new TCChat(chat, service));
        }

        public async Task<OperationResponse> GetMappedDestChatAsync(string srcChatId)
        {
            TCChat chat = await GetMappedChatAsync(srcChatId);
            if (chat != null && chat.IsSALeaved)
            {
                return new OperationResponse<DataItem>(chat, TCErrorCode.TCMissingSAUser);
            }
            return new OperationResponse<DataItem>(chat);
        }

        public Task<List<TeamsTab>> GetChatTab(string destChatId)
        {
            return Task.FromResult(service.Store.GetTabs(destChatId));
        }

        private static string MappedChatId(string srcChatId)
        {
            if (string.IsNullOrEmpty(srcChatId))
            {
                return null;
            }
            if (TCMappingCache.Instance.SrcToDstIdMapping.TryGetValue(srcChatId, out string destChatId))
            {
                return destChatId;
            }
            return CommonCache.ChatMappingDBCache.TryGetValue(srcChatId, out ChatMappingEntity mapping) ? mapping?.DestId : null;
        }
    }
}
