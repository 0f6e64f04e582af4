/*
 * Serializable feedback message: a FeedBackMessageType and its text, under the default contract
 * namespace.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    [DataContract]
    public class FeedBackMessage
    {
        [DataMember]
        public FeedBackMessageType Type { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
