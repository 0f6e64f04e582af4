/*
 * Exposes BaseConverter's static SourceService as SCService and DestService as TCService; each
 * property yields null when the held object is another type.
 */
using Data.Wrapper;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat
{
    public class SlackBaseConverter: BaseConverter
    {
        public static SCService SCService
        {
            get
            {
                return SourceService as SCService ;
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
