/*
 * Pairs a list of permission options with an account type; both are sent as data-contract members.
 */
using RalmeNo.GCommon.Contract.AccountManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.RoleManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class RolePermissionContent
    {
        [DataMember]
        public List<RolePermissionOptions> Roles { get; set; }
        [DataMember]
        public AccountType UserType { get; set; }
    }
}
