// Stands in for RalmeNo.Wrapper.Common's item security types (AveMSPFile, AveItemFieldCollectionInfo, AzureRoleAssignmentInfo, AzureAssignment, AzureObjectType, AveMObjectSecurity, SecurityRestoreOption): a OneDrive file's permissions, written to its side-car.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RalmeNo.Wrapper.Common
{
    public class AveItemFieldCollectionInfo
    {
        public string ServerRelativeUrl { get; set; }
    }

    public static class AzureObjectType
    {
        public const int File = 2;
    }

    public class AzureAssignment
    {
        public int RoleId { get; set; }

        public int PrincipalId { get; set; }

        public int Type { get; set; }
    }

    public class AzureRoleAssignmentInfo
    {
        public Guid ScopeId { get; set; }

        public string ObjectId { get; set; }

        public int ObjectType { get; set; }

        public List<AzureAssignment> Assignments { get; set; }

        public string RoleDefWebId { get; set; }

        public string RoleDefWebUrl { get; set; }

        public string ObjectUrl { get; set; }
    }

    public class SecurityRestoreOption
    {
        public bool CopyRoleAssignments { get; set; }

        public bool OverWriteItemPermission { get; set; }

        public bool OverWritePermission { get; set; }
    }

    public enum SecurityRestoreStatus
    {
        NotRestored,
        Restored,
        PartiallyRestored
    }

    // A file's list item; a side-car without role assignments inherits the folder's permissions.
    public class AveSPItem
    {
        public AveSPItem(LocalWeb web, string localPath, Guid uniqueId)
        {
            Web = web;
            LocalPath = localPath;
            UniqueId = uniqueId;
        }

        public LocalWeb Web { get; }

        public string LocalPath { get; }

        public Guid UniqueId { get; }

        // Folders keep no side-car, so there are no folder assignments to copy: the item starts with none of its own.
        public void BreakRoleInheritance(bool copyRoleAssignments)
        {
            LocalItemMetadata metadata = LocalItemMetadata.Read(LocalPath) ?? new LocalItemMetadata { UniqueId = UniqueId };
            if (metadata.RoleAssignments == null)
            {
                metadata.RoleAssignments = new List<AveRoleAssignmentInfo>();
                metadata.Write(LocalPath);
            }
        }
    }

    public class AveSPFile
    {
        public AveSPFile(AveSPItem item)
        {
            Item = item;
        }

        public AveSPItem Item { get; }
    }

    // The drive is changed in place, so nothing is staged in the working folder.
    public class AveMSPFile
    {
        private readonly LocalWeb web;

        private readonly string folderServerRelativeUrl;

        public AveMSPFile(string workingFolder, string folderServerRelativeUrl, bool createFolder)
        {
            web = LocalWeb.Find(folderServerRelativeUrl) ?? throw new InvalidOperationException("No drive holds the folder " + folderServerRelativeUrl + ".");
            string folder = web.LocalPath(folderServerRelativeUrl);
            if (!Directory.Exists(folder))
            {
                if (!createFolder)
                {
                    throw new DirectoryNotFoundException("The folder " + folderServerRelativeUrl + " is not in the drive.");
                }
                Directory.CreateDirectory(folder);
            }
            this.folderServerRelativeUrl = folderServerRelativeUrl.TrimEnd('/');
        }

        public Guid ID { get; private set; }

        public AveSPFile SPFile { get; private set; }

        public AveSPItem AveSPItem { get; private set; }

        public void GetCurrentDocument(AveItemFieldCollectionInfo document)
        {
            string url = document.ServerRelativeUrl;
            if (!url.StartsWith(folderServerRelativeUrl + "/", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The document " + url + " is not in the folder " + folderServerRelativeUrl + ".", nameof(document));
            }
            IAveFile file = web.GetFile(url);
            ID = file.UniqueId;
            AveSPItem = new AveSPItem(web, web.LocalPath(url), file.UniqueId);
            SPFile = new AveSPFile(AveSPItem);
        }
    }

    public class AveMObjectSecurity
    {
        private readonly AveSPItem item;

        private AveMObjectSecurity(AveSPItem item)
        {
            this.item = item;
        }

        public SecurityRestoreStatus SecurityStatus { get; private set; }

        public static AveMObjectSecurity CreateInstance(AveSPItem item)
        {
            return new AveMObjectSecurity(item ?? throw new ArgumentNullException(nameof(item)));
        }

        // Adds the assignments whose role the item's site defines; overwriting drops the item's own assignments first.
        public void Restore(AzureRoleAssignmentInfo info, SecurityRestoreOption option)
        {
            if (info.ObjectType != AzureObjectType.File || !string.Equals(info.ObjectId, item.UniqueId.ToString("D"), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The role assignments of " + info.ObjectUrl + " are not for this file.", nameof(info));
            }
            if (!string.Equals(info.RoleDefWebId, item.Web.ID.ToString("D"), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The roles of " + info.RoleDefWebUrl + " are not the file's site roles.", nameof(info));
            }
            item.BreakRoleInheritance(option.CopyRoleAssignments);
            LocalItemMetadata metadata = LocalItemMetadata.Read(item.LocalPath);
            if (option.OverWritePermission || option.OverWriteItemPermission)
            {
                metadata.RoleAssignments.Clear();
            }
            int restored = 0;
            foreach (AzureAssignment assignment in info.Assignments)
            {
                AveRoleDefinition role = item.Web.RoleDefinitions.GetById(assignment.RoleId);
                if (role == null)
                {
                    continue;
                }
                if (!metadata.RoleAssignments.Any(existing => existing.PrincipalId == assignment.PrincipalId && string.Equals(existing.RoleName, role.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    string login = metadata.Members?.FirstOrDefault(member => member.Id == assignment.PrincipalId)?.Login;
                    metadata.RoleAssignments.Add(new AveRoleAssignmentInfo { PrincipalId = assignment.PrincipalId, MemberLoginName = login, RoleName = role.Name });
                }
                restored++;
            }
            metadata.Write(item.LocalPath);
            SecurityStatus = restored == info.Assignments.Count ? SecurityRestoreStatus.Restored : SecurityRestoreStatus.PartiallyRestored;
        }
    }
}
