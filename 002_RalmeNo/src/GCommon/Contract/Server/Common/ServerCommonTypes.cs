/*
 * Declares the plan categories and two classes without members.
 */
namespace RalmeNo.GCommon.Contract.Server.Common
{
    /// <summary>
    /// Values follow declaration order from 0, SharePointSiteCollectionMigration as 0 through
    /// CrossTenant as 15; inserting a member shifts every later number.
    /// </summary>
    public enum PlanCategory
    {
        SharePointSiteCollectionMigration,
        SharePointOnlineSiteCollectionMigration,
        FileServerMigration,
        ShareDocMigration,
        VaultMigration,
        FileServerMigrationListItem,
        LinksFolderMigration,
        ExchangeMigration,
        ExchangeOnlineMigration,
        GmailMigration,
        ImapMigration,
        ExchangeModern,
        ExchangeOnlineModern,
        CrossForestPermissionMigration,
        UserManagement,
        CrossTenant
    }

    public class ServiceGroupDto
    {
    }

    public class ObjectInfoDto
    {
    }
}
