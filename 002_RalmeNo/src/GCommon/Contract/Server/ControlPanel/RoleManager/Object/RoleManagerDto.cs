/*
 * Role record exchanged as a data contract, with a computed rolePermission list that flattens the
 * three option groups in Content into a single set.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.RoleManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class RoleManagerDto
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public RoleManagerDtoContent Content { get; set; }

        [DataMember]
        public long CreateTime { get; set; }

        [DataMember]
        public long UpdateTime { get; set; }

        [DataMember]
        public string Extension { get; set; }

        /// <summary>
        /// Recomputed on every read and has no DataMember, so it is never serialized. A null
        /// Content, or empty groups, yields an empty list.
        /// </summary>
        public List<RolePermissionOptions> rolePermission
        {
            get
            {
                List<RolePermissionOptions> rolePermissionOptions = new List<RolePermissionOptions>();
                if (Content != null)
                {
                    if (Content.GlobalPermissions != null && Content.GlobalPermissions.Any())
                        rolePermissionOptions = rolePermissionOptions.Concat(Content.GlobalPermissions).ToList();
                    if (Content.MigrationSettings != null && Content.MigrationSettings.Any())
                    {
                        rolePermissionOptions = rolePermissionOptions.Concat(Content.MigrationSettings).ToList();
                        // A non-empty group also grants its parent option, so a role with any
                        // migration setting also gets MigrationSettings. The Managements group
                        // below adds Management the same way.
                        rolePermissionOptions.Add(RolePermissionOptions.MigrationSettings);
                    }
                    if (Content.Managements != null && Content.Managements.Any())
                    {
                        rolePermissionOptions = rolePermissionOptions.Concat(Content.Managements).ToList();
                        rolePermissionOptions.Add(RolePermissionOptions.Management);
                    }
                }
                // Distinct removes options repeated across groups. For example, Global [A,B] with
                // MigrationSettings [B,C] gives A, B, C and MigrationSettings.
                return rolePermissionOptions.Distinct().ToList();
            }
        }
    }
}
