// Stands in for Data.Wrapper.Teams.CommonCache: the job-wide caches of chat, tab and HTML-history mappings loaded from earlier runs.
using System;
using System.Collections.Concurrent;
using Data.Wrapper.TeamChat;

namespace Data.Wrapper.Teams
{
    public static class CommonCache
    {
        public static ConcurrentDictionary<string, ChatMappingEntity> ChatMappingDBCache { get; } = new ConcurrentDictionary<string, ChatMappingEntity>(StringComparer.OrdinalIgnoreCase);

        public static ConcurrentDictionary<string, ChatTabMappingEntity> ChatTabsMappingDBCache { get; } = new ConcurrentDictionary<string, ChatTabMappingEntity>(StringComparer.OrdinalIgnoreCase);

        public static ConcurrentDictionary<string, ChatMigrationHistory> ChatMigrationHistories { get; } = new ConcurrentDictionary<string, ChatMigrationHistory>(StringComparer.OrdinalIgnoreCase);
    }
}
