/*
 * Serialized enum of data kinds; Unknown is 0 and ODFB is 1.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    [DataContract]
    public enum DataType
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        ODFB
    }
}
