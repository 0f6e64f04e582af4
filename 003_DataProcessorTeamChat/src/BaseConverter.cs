/*
 * Keeps one source and one destination data service, plus two containers, in static fields shared
 * by every subclass; until SetServices runs, both services are null.
 */
using Data.Wrapper;
using Data.Wrapper.Teams;


namespace Data.Processor.TeamChat
{
    public class BaseConverter
    {
        protected static DataService SourceService;
        protected static DataService DestService;
        public static DataContainer SrcContainer;
        public static DataContainer DestContainer;

        public static void SetServices(DataService sourceService, DataService destService)
        {
            SourceService = sourceService;
            DestService = destService;
        }
    }
}
