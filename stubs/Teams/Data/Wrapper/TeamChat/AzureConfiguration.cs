// Stands in for Data.Wrapper.TeamChat.AzureConfiguration: the working folder of the SharePoint migration layer.
using System.IO;

namespace Data.Wrapper.TeamChat
{
    public static class AzureConfiguration
    {
        public static string MSPFolder
        {
            get
            {
                return Path.Combine(TCGlobalCache.JobFolder ?? Path.GetTempPath(), "MSP");
            }
        }
    }
}
