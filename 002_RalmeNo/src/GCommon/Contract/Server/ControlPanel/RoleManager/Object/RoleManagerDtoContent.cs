/*
 * Permission content of a role, split into global, migration-setting and management option lists
 * that RoleManagerDto.rolePermission merges.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.RoleManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class RoleManagerDtoContent: ISystemSettingContent
    {
        [DataMember]
        public List<RolePermissionOptions> GlobalPermissions { get; set; }
        [DataMember]
        public List<RolePermissionOptions> MigrationSettings { get; set; }
        [DataMember]
        public List<RolePermissionOptions> Managements { get; set; }

        /// <summary>
        /// Has no DataMember, so user IDs are left out of the data-contract form.
        /// </summary>
        public List<String> UserIds { get; set; }
    }
}
