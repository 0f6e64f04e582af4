// Stands in for the Teams wrapper's mapping tables (Data.Wrapper.TeamChat.*MappingEntity) kept in the per-chat and the shared job databases.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Wrapper.TeamChat
{
    public abstract class ChatMappingBaseEntity
    {
    }

    [Table("ChatMessageMapping")]
    public class ChatMessageMappingEntity : ChatMappingBaseEntity
    {
        [Key]
        public string SrcId { get; set; }

        public string SrcChatId { get; set; }

        public string DestId { get; set; }

        public string DestChatId { get; set; }

        public string SrcCreatedDateTime { get; set; }

        public string SrcModifiedDateTime { get; set; }

        public string SrcLastEditedDateTime { get; set; }

        public string DstCreateDateTime { get; set; }

        public string DstModifiedDateTime { get; set; }
    }

    [Table("ChatMapping")]
    public class ChatMappingEntity : ChatMappingBaseEntity
    {
        [Key]
        public string SrcId { get; set; }

        public string DestId { get; set; }

        public string ChatToken { get; set; }

        public string SrcChatCreateTime { get; set; }

        public string DestChatCreateTime { get; set; }
    }

    [Table("ChatTabMapping")]
    public class ChatTabMappingEntity : ChatMappingBaseEntity
    {
        [Key]
        public string SrcUniqueId { get; set; }

        public string SrcChatId { get; set; }

        public string SrcId { get; set; }

        public string DestId { get; set; }
    }

    [Table("HtmlChatMapping")]
    public class HtmlChatMappingEntity : ChatMappingBaseEntity
    {
        [Key]
        public string SrcId { get; set; }

        public string DestId { get; set; }

        public string HtmlTabId { get; set; }

        public string SourceUserId { get; set; }

        public string DestUserId { get; set; }
    }

    [Table("ChatMessageHtmlMapping")]
    public class ChatMessageHtmlMappingEntity : ChatMappingBaseEntity
    {
        [Key]
        public string SrcId { get; set; }

        public string MessageHtmlName { get; set; }

        public string DestId { get; set; }

        public DateTime ChatHtmlSyncToken { get; set; }
    }

    [Table("ChatFileMapping")]
    public class ChatFileMappingEntity : ChatMappingBaseEntity
    {
        [Key]
        public string SrcId { get; set; }

        public string SrcName { get; set; }

        public string SrcUrl { get; set; }

        public string DestId { get; set; }

        public string DestName { get; set; }

        public string DestUrl { get; set; }

        public string SrcCreatedTime { get; set; }

        public string SrcUpdateTime { get; set; }

        public string SrcSecurityHash { get; set; }

        public int Status { get; set; }
    }

    public class TCMessageMappingInfo
    {
        public string SrcId { get; set; }

        public string SrcChatId { get; set; }

        public string DestId { get; set; }

        public string DestChatId { get; set; }

        public string SrcCreatedDateTime { get; set; }

        public string SrcModifiedDateTime { get; set; }

        public string SrcLastEditedDateTime { get; set; }

        public string DstCreateDateTime { get; set; }

        public string DstModifiedDateTime { get; set; }
    }

    public class ChatMigrationHistory
    {
        public ChatMigrationHistory(string srcId)
        {
            SrcId = srcId;
        }

        public string SrcId { get; }

        public string MigrationWave { get; set; }

        public DateTime MessageLastEditDateTime { get; set; }

        public DateTime LastHtmlMigrateDateTime { get; set; }
    }
}
