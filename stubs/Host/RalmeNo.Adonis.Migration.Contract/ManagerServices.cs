// Stand-in for the manager's incremental chat-migration services (IM*ChatMigrationIncrementalService and their requests); the store behind them is RalmeNo.Common.ManagerIncrementalStore.
using System;
using System.Collections.Generic;
using RalmeNo.Adonis.Migration.Contract.TeamChat.Object;

namespace RalmeNo.Adonis.Migration.Contract.TeamChat.Object
{
    public class SaveChatMappingRequest
    {
        public string SrcId { get; set; }
        public string DestId { get; set; }
        public string ChatToken { get; set; }
        public string SrcChatCreateTime { get; set; }
        public string DestChatCreateTime { get; set; }
        public string SrcTenantId { get; set; }
        public string DestTenantId { get; set; }
        public string MappingIdentity { get; set; }
    }

    public class GetChatMappingAndMessageRequest
    {
        public string SrcId { get; set; }
        public string FileName { get; set; }
        public string SrcTenantId { get; set; }
        public string DestTenantId { get; set; }
    }

    public class GetChatMappingAndMessageResponse
    {
        public byte[] Bytes { get; set; }
        public string DestId { get; set; }
        public string ChatToken { get; set; }
        public string SrcChatCreateTime { get; set; }
        public string DestChatCreateTime { get; set; }
    }

    public class SaveChatMessageDBFileRequest
    {
        public string SrcTenantId { get; set; }
        public string DestTenantId { get; set; }
        public string SrcId { get; set; }
        public string FileName { get; set; }
        public byte[] Bytes { get; set; }
    }

    public class GetSyncTokenRequest
    {
        public string SrcId { get; set; }
        public string SrcTenantId { get; set; }
        public string DestTenantId { get; set; }
        public DateTimeOffset ExpiresOn { get; set; }
        public string MappingIdentity { get; set; }
        public string JobMappingId { get; set; }
    }

    public class GetSyncTokenResponse
    {
        public string MappingIdentity { get; set; }
        public DateTimeOffset ExpiresOn { get; set; }
    }

    public class ReleaseTokenRequest
    {
        public string SrcTenantId { get; set; }
        public string DestTenantId { get; set; }
        public List<string> ids { get; set; }
        public string JobMappingId { get; set; }
    }

    public interface IMChatMigrationIncrementalService
    {
        void SaveChatMapping(SaveChatMappingRequest request);

        GetChatMappingAndMessageResponse GetChatMappingAndMessage(GetChatMappingAndMessageRequest request);

        void SaveChatMessageDBFile(SaveChatMessageDBFileRequest request);

        GetSyncTokenResponse GetSyncToken(GetSyncTokenRequest request);

        void ReleaseToken(ReleaseTokenRequest request);
    }
}

namespace RalmeNo.Adonis.Migration.Contract.TeamChat
{
    public interface IMTeamChatMigrationIncrementalService : IMChatMigrationIncrementalService
    {
    }
}

namespace RalmeNo.Adonis.Migration.Contract.SlackChat
{
    public interface IMSlackChatMigrationIncrementalService : IMChatMigrationIncrementalService
    {
    }
}

namespace RalmeNo.Adonis.Migration.Contract.googleChat
{
    public interface IMGoogleChatMigrationIncrementalService : IMChatMigrationIncrementalService
    {
    }
}
