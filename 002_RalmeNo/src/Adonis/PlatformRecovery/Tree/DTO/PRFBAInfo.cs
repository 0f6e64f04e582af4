/*
 * Holds role manager and membership provider names for two web applications, one set with a CA
 * prefix and one without. It also holds the current role manager, membership provider and a
 * preferred instance id.
 */
using System;
using System.Runtime.Serialization;


namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRFBAInfo
    {
        [DataMember]
        public string CAWebAppServerComment { get; set; }

        [DataMember]
        public string CADefaultRoleManager { get; set; }

        [DataMember]
        public string CADefaultMembershipProvider { get; set; }

        [DataMember]
        public string WebAppServerComment { get; set; }

        [DataMember]
        public string DefaultRoleManager { get; set; }

        [DataMember]
        public string DefaultMembershipProvider { get; set; }

        [DataMember]
        public string RoleManager { get; set; }

        [DataMember]
        public string MembershipProvider { get; set; }

        /// <summary>
        /// Members here keep the default EmitDefaultValue, so a zero id is still written.
        /// </summary>
        [DataMember]
        public int PreferredInstanceId { get; set; }
    }
}
