/*
 * Lists the permission values that cross service boundaries as a data contract, and tags each one
 * with a Description text. Members 1 to 7 are top-level entries. Three-digit members follow the
 * pattern parent value times 100 plus a position, so each sorts right after its parent. The
 * contract serializer writes each member by its name, so renaming a member changes what goes over
 * the wire, while its number is not sent.
 */
using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.RoleManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public enum RolePermissionOptions
    {
        /// <summary>
        /// Zero is what an unset field holds, and this is the only member without a Description.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        [System.ComponentModel.Description("GlobalMigration Operator")]
        Discovery = 1,

        [EnumMember]
        [System.ComponentModel.Description("GlobalMigration Operator")]
        Migration = 2,

        [EnumMember]
        [System.ComponentModel.Description("GlobalMigration Operator")]
        JobMonitor = 3,

        [EnumMember]
        [System.ComponentModel.Description("GlobalMigration Operator")]
        Reporting = 4,

        [EnumMember]
        [System.ComponentModel.Description("MigrationSettings")]
        MigrationSettings = 5,

        /// <summary>
        /// 501 is MigrationSettings (5) times 100 plus 1, and 502 to 505 continue the same block.
        /// </summary>
        [EnumMember]
        [System.ComponentModel.Description("MigrationSettings")]
        DataBaseConfiguration = 501,

        /// <summary>
        /// Description texts repeat across members, so looking up a member by its Description does
        /// not give a single match.
        /// </summary>
        [EnumMember]
        [System.ComponentModel.Description("MigrationSettingsMigration Operator")]
        MigrationPolicy = 502,

        [EnumMember]
        [System.ComponentModel.Description("MigrationSettings")]
        ServiceAccount = 503,

        [EnumMember]
        [System.ComponentModel.Description("MigrationSettings")]
        AppProfile = 504,

        [EnumMember]
        [System.ComponentModel.Description("MigrationSettingsMigration Operator")]
        PlanGroup = 505,

        [EnumMember]
        [System.ComponentModel.Description("Global")]
        ConnectionManager = 6,

        [EnumMember]
        [System.ComponentModel.Description("Global")]
        GetAllConnection = 601,

        /// <summary>
        /// Management is 7, so its entries run from 701 to 709.
        /// </summary>
        [EnumMember]
        [System.ComponentModel.Description("Managements")]
        Management = 7,

        [EnumMember]
        [System.ComponentModel.Description("Managements")]
        GeneralSettings = 701,

        [EnumMember]
        [System.ComponentModel.Description("Managements")]
        RoleManager = 702,

        [EnumMember]
        [System.ComponentModel.Description("Managements")]
        AccountManager = 703,

        [EnumMember]
        [System.ComponentModel.Description("ManagementsMigration Operator")]
        EmailConfiguration = 704,

        [EnumMember]
        [System.ComponentModel.Description("Managements")]
        LicenseManager = 705,

        [EnumMember]
        [System.ComponentModel.Description("ManagementsMigration Operator")]
        SystemInformation = 706,

        [EnumMember]
        [System.ComponentModel.Description("ManagementsMigration Operator")]
        DeviceManager = 707,

        [EnumMember]
        [System.ComponentModel.Description("ManagementsMigration Operator")]
        MailboxManager = 708,

        [EnumMember]
        [System.ComponentModel.Description("Managements")]
        UserActivity = 709,
    }
}
