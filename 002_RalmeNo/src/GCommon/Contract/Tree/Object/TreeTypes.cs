using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Tree.Object
{
    /// <summary>
    /// IsReference matches PRTreeDataNodeDto, whose Parent links need object identity on the wire.
    /// </summary>
    [DataContract(IsReference = true)]
    public class AveTreeNodeDto<T>
    {
    }

    [DataContract]
    public class AveTreeMessage
    {
    }

    public enum PRNodeTypeId
    {
        DataNode,
        ConnectorBlob,
        ExtenderBlob
    }

    public enum MailboxType
    {
    }

    public enum RetrieveType
    {
    }

    public enum GSuiteRetrieveType
    {
    }

    public enum FilterPolicyRuleType
    {
    }

    public enum SPTreePermission
    {
    }

    public class BposInfo
    {
    }
}
