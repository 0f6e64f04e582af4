/*
 * Exposes BaseConverter's static SourceService as GCService and DestService as TCService; each
 * property yields null when the held object is another type.
 */
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat
{
    public class GoogleChatBaseConverter: BaseConverter
    {
        public static GCService GCService
        {
            get
            {
                return SourceService as GCService ;
            }
        }

        public static TCService TCService
        {
            get
            {
                return DestService as TCService;
            }
        }
    }
}
