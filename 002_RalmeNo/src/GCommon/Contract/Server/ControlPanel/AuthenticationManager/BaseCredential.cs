/*
 * An abstract data contract credential whose subclasses report their logon type from
 * AveAuthenticationTypes, which has one value.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.AuthenticationManager
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public abstract class BaseCredential
    {
        public abstract AveAuthenticationTypes LogonType { get; }
    }

    public enum AveAuthenticationTypes
    {
        Office365Integration
    }
}
