/*
 * Serializable connection kinds with explicit values None 0, Online 1 and OnPremise 2, so unset
 * fields read None.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ManagedAccount.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum AccountConnectionType
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Online = 1,

        [EnumMember]
        OnPremise = 2
    }
}
