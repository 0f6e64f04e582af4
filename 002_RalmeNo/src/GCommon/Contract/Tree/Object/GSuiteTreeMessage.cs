using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalmeNo.GCommon.Contract.Tree.Object
{
    /// <summary>
    /// No Namespace is given, so the wire namespace comes from the CLR namespace and moves if the
    /// class does.
    /// </summary>
    [DataContract]
    public class GSuiteTreeMessage : AveTreeMessage
    {
        /// <summary>
        /// Parent node
        /// </summary>
        [DataMember]
        public GSuiteTreeNodeDto Node { get; set; }

        /// <summary>
        /// The tree node list that need refresh.
        /// </summary>
        [DataMember]
        public List<GSuiteTreeNodeDto> GSuiteTreeNodeList { get; set; }

        /// <summary>
        /// The member has the same name as its type, so it is serialized as GSuiteRetrieveType.
        /// </summary>
        [DataMember]
        public GSuiteRetrieveType GSuiteRetrieveType { get; set; }

        [DataMember]
        public bool Refresh { get; set; }

        /// <summary>
        /// Refresh it When No Cache.
        /// Sometimes, Refresh shoul not affect some operations, but we need refresh data When No Cache.
        /// </summary>
        [DataMember]
        public bool RefreshIfNoCache { get; set; }

        [DataMember]
        public bool IsSyncTask { get; set; }
    }
}
