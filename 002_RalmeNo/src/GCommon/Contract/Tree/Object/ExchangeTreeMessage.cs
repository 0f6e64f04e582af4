using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace RalmeNo.GCommon.Contract.Tree.Object
{
    /// <summary>
    /// No Namespace is given, so the contract namespace comes from the CLR namespace and changes if
    /// the class is moved.
    /// </summary>
    [DataContract]
    public class ExchangeTreeMessage : AveTreeMessage
    {
        /// <summary>
        /// The tree node list that need refresh.
        /// </summary>
        [DataMember]
        public List<ExchangeTreeNodeDto> NodeList { get; set; }

        /// <summary>
        /// Parent node
        /// </summary>
        [DataMember]
        public ExchangeTreeNodeDto Node { get; set; }

        [DataMember]
        public RetrieveType RetrieveType { get; set; }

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

        /// <summary>
        /// Has no counterpart on GSuiteTreeMessage, and it stays false when a sender omits it.
        /// </summary>
        [DataMember]
        public bool OnlyRetrieveExchangeLegacy { get; set; }


    }
}
