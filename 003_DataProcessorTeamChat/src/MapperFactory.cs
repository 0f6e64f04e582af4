/*
 * Picks a mapper by the runtime type of the source container: TCChat gets ClassicMapper, while
 * SCChat and GCSpace get their own mappers, all receiving the same service.
 */
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using System;

namespace Data.Processor.TeamChat
{
    public class MapperFactory
    {
        public IMapper Create(TCService service, DataContainer sourceParent)
        {
            switch (sourceParent) {
                case TCChat chat:
                    return new ClassicMapper(service, chat);
                case SCChat schat:
                    return new Slack.SCMapper(service, schat);
                case GCSpace gcspace:
                    return new GoogleChat.GCMapper(service, gcspace);
                default: 
                    // Null or any other container type lands here; the parameter name is passed as
                    // the exception message.
                    throw new ArgumentException(nameof(sourceParent));
            }
        }
    }
}
