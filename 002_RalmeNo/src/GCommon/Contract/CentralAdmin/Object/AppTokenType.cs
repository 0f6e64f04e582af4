/*
 * Serializable app-token kinds where None is -1, so an unset field's zero default is DefaultAzure,
 * not None.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.CentralAdmin.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum AppTokenType
    {
        [EnumMember]
        None = -1,
        [EnumMember]
        DefaultAzure = 0,

        [EnumMember]
        CustomAzure = 1,

        [EnumMember]
        AOSAzure = 2,

        [EnumMember]
        Delegate = 3
    }
}
