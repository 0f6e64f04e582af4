// Stands in for the Google engine's StandardTaskService: job-wide access to the message and user cache of the current Google Chat source.
namespace Data.Wrapper.GoogleChat
{
    public static class StandardTaskService
    {
        public static GCCacheManager CacheManager { get; set; }
    }
}
