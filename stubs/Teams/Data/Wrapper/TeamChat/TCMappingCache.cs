// Stands in for Data.Wrapper.TeamChat.TCMappingCache and TCMessageCache: the in-memory source-to-destination maps shared by the plugins of one job.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Data.Wrapper.Teams;

namespace Data.Wrapper.TeamChat
{
    public class TCMappingCache : TMSingleBase<TCMappingCache>
    {
        public ConcurrentDictionary<string, string> SrcToDstIdMapping { get; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ConcurrentDictionary<string, string> TabMapping { get; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ConcurrentDictionary<string, string> MessageMapping { get; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ConcurrentDictionary<string, TCChat> DstChatMapping { get; } = new ConcurrentDictionary<string, TCChat>(StringComparer.OrdinalIgnoreCase);

        public ConcurrentDictionary<string, TCChatFile> DstChatFileMapping { get; } = new ConcurrentDictionary<string, TCChatFile>(StringComparer.OrdinalIgnoreCase);
    }

    public class TCMessageCache : TMSingleBase<TCMessageCache>
    {
        private readonly ConcurrentDictionary<string, TCMessageMappingInfo> mappings = new ConcurrentDictionary<string, TCMessageMappingInfo>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<TCMessageMappingInfo> ChatMessageMappingDBCache
        {
            get
            {
                return mappings.Values;
            }
        }

        public void AddMessageMapping(TCMessageMappingInfo mapping)
        {
            mappings[mapping.SrcId + "|" + mapping.DestId] = mapping;
        }

        // The newest source time already migrated into a chat (earlier runs and this one), as time reads it from a mapping.
        public DateTime LastMigrated(string chatId, Func<TCMessageMappingInfo, DateTime> time)
        {
            return mappings.Values
                .Where(mapping => string.Equals(mapping.SrcChatId, chatId, StringComparison.OrdinalIgnoreCase))
                .Select(time)
                .DefaultIfEmpty(DateTime.MinValue)
                .Max();
        }
    }
}
