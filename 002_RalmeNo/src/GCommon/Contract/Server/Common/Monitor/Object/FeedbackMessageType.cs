/*
 * Serializable feedback kinds numbered 0 to 2 in declaration order, with Info as the default
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    [DataContract]
    public enum FeedBackMessageType
    {
        [EnumMember]
        Info,
        [EnumMember]
        Done,
        [EnumMember]
        Error
    }
}
