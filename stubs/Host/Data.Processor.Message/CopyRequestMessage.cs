// Stand-in for the job engine's request messages and their policy (CopyRequestMessage, AnalyzeRequestMessage); Newtonsoft fills them from a policy file.
using System.Collections.Generic;
using RalmeNo.Adonis.Migration.Contract.Object;

namespace Data.Processor.Message
{
    public class ProviderInfo
    {
        public string Provider { get; set; }

        public Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }

    public class MappingItem
    {
        public string SourceValue { get; set; }

        public string DestinationValue { get; set; }
    }

    public class MappingList
    {
        public List<MappingItem> Items { get; set; } = new List<MappingItem>();

        public string DefaultUser { get; set; }
    }

    public class CopyPolicy
    {
        public MappingList UserMapping { get; set; } = new MappingList();

        public MappingList DomainMapping { get; set; } = new MappingList();

        public MappingList UrlMapping { get; set; } = new MappingList();

        public List<UserResolvingRule> UserResolvingRules { get; set; } = new List<UserResolvingRule>();

        public Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }

    public class CopyRequestMessage
    {
        public string JobId { get; set; }

        public string MappingIdentity { get; set; }

        public ProviderInfo SourceProvider { get; set; } = new ProviderInfo();

        public CopyPolicy Policy { get; set; } = new CopyPolicy();
    }

    public class AnalyzeRequestMessage
    {
        public ProviderInfo DataSource { get; set; } = new ProviderInfo();

        public CopyPolicy Policy { get; set; } = new CopyPolicy();
    }
}
