// Stands in for RalmeNo.Wrapper.Common's list item and security types (AveListItem, AveList, AveSite, AveRoleAssignmentCollection, AveRoleAssignmentInfo, AveRoleInfo, AzureUserInfo): a OneDrive file's item, its metadata and permissions, kept in a side-car JSON beside the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace RalmeNo.Wrapper.Common
{
    public class AzureUserInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsDomainGroup { get; set; }

        public string Login { get; set; }

        public string SystemId { get; set; }

        public bool IsPlaceHolder { get; set; }
    }

    public class AveRoleAssignmentInfo
    {
        public int PrincipalId { get; set; }

        public string MemberLoginName { get; set; }

        public string RoleName { get; set; }
    }

    // A role definition that role assignments name by RoleName.
    public class AveRoleInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    public class AveSite
    {
        public AveSite(Guid id)
        {
            ID = id;
        }

        public Guid ID { get; }
    }

    public class AveList
    {
        public AveList(IAveWeb parentWeb)
        {
            ParentWeb = parentWeb;
        }

        public IAveWeb ParentWeb { get; }
    }

    public class AveListItem
    {
        public AveListItem(AveRoleAssignmentCollection roleAssignments, AveList parentList)
        {
            RoleAssignments = roleAssignments;
            ParentList = parentList;
        }

        public AveRoleAssignmentCollection RoleAssignments { get; }

        public AveList ParentList { get; }
    }

    public class AveRoleAssignmentCollection
    {
        private readonly List<AveRoleAssignmentInfo> assignments;

        private readonly Guid siteId;

        public AveRoleAssignmentCollection(IEnumerable<AveRoleAssignmentInfo> assignments, Guid siteId)
        {
            this.assignments = (assignments ?? Enumerable.Empty<AveRoleAssignmentInfo>()).ToList();
            this.siteId = siteId;
        }

        // The role definitions belong to the site, so the assignments are read only through the item's own site.
        public List<AveRoleAssignmentInfo> GetRoleAssignments(Guid siteId)
        {
            if (siteId != this.siteId)
            {
                throw new ArgumentException("The site " + siteId + " does not hold this item.", nameof(siteId));
            }
            return assignments.Select(assignment => new AveRoleAssignmentInfo { PrincipalId = assignment.PrincipalId, MemberLoginName = assignment.MemberLoginName, RoleName = assignment.RoleName }).ToList();
        }
    }

    // What SharePoint keeps on a file's list item and a file system does not: the side-car ".<name>.item.json" beside the file.
    internal class LocalItemMetadata
    {
        private const string SideCarSuffix = ".item.json";

        public Guid? UniqueId { get; set; }

        public DateTime? TimeCreated { get; set; }

        public DateTime? TimeLastModified { get; set; }

        public int? Level { get; set; }

        public AzureUserInfo CreatedBy { get; set; }

        public AzureUserInfo ModifiedBy { get; set; }

        public List<AveRoleAssignmentInfo> RoleAssignments { get; set; }

        public List<AveRoleInfo> RoleDefinitions { get; set; }

        public List<AzureUserInfo> Members { get; set; }

        public static string SideCarPath(string localPath)
        {
            return Path.Combine(Path.GetDirectoryName(localPath), "." + Path.GetFileName(localPath) + SideCarSuffix);
        }

        public static bool IsSideCar(string path)
        {
            string name = Path.GetFileName(path);
            return name.StartsWith(".", StringComparison.Ordinal) && name.EndsWith(SideCarSuffix, StringComparison.OrdinalIgnoreCase);
        }

        public static LocalItemMetadata Read(string localPath)
        {
            string sideCar = SideCarPath(localPath);
            return File.Exists(sideCar) ? JsonConvert.DeserializeObject<LocalItemMetadata>(File.ReadAllText(sideCar)) : null;
        }

        public void Write(string localPath)
        {
            File.WriteAllText(SideCarPath(localPath), JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DateTimeZoneHandling = DateTimeZoneHandling.Utc }));
        }

        public static void Delete(string localPath)
        {
            File.Delete(localPath);
            File.Delete(SideCarPath(localPath));
        }

        // SharePoint keeps file times to the second.
        public static DateTime ToWholeSeconds(DateTime time)
        {
            DateTime utc = time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : DateTime.SpecifyKind(time, DateTimeKind.Utc);
            return new DateTime(utc.Ticks - utc.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        }
    }
}
