using Data.Wrapper.TeamChat;
using System;

namespace Data.Processor.TeamChat
{
    public class MessageMappingCacheInfo : TCMessageMappingInfo
    {
        public long Version { get; set; } = 1;

        /// <summary>
        /// Identity is the pair of SrcId and DestId; Version is not part of it.
        /// </summary>
        public override int GetHashCode()
        {
            return (SrcId + DestId).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Null and other types are never equal.
            if (obj == null || !(obj is MessageMappingCacheInfo)) return false;
            var other = (MessageMappingCacheInfo)obj;
            return object.Equals(SrcId, other.SrcId) && object.Equals(DestId, other.DestId);
        }
    }
}
