using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    /// <summary>
    /// Represents the proxy type of agent.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum ProxyType
    {
        /// <summary>
        /// None.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Http (sharepoint online).
        /// </summary>
        [EnumMember]
        Http,
        /// <summary>
        /// Socket (sharepoint 2010 2013).
        /// </summary>
        [EnumMember]
        Socket
    }
}
