// Stands in for RalmeNo.Wrapper.Common (IAveWeb, IAveFolder, IAveFile, SPService): the SharePoint/OneDrive client, on a user's drives/<user id> folder of the tenant.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Data.Wrapper.TeamChat.SPMT;
using RalmeNo.GCommon.Utility;

namespace RalmeNo.Wrapper.Common
{
    public interface IAveWeb
    {
        Guid ID { get; }

        string Url { get; }

        string ServerRelativeUrl { get; }

        AveSite Site { get; }

        AveRoleDefinitionCollection RoleDefinitions { get; }

        IAveFile GetFile(string url);

        AveListItem GetListItem(string url);

        List<IAveFile> GetFiles(string folderUrl);
    }

    public interface IAveFolder
    {
        string ServerRelativeUrl { get; }
    }

    public interface IAveFile
    {
        bool Exists { get; }

        string Name { get; }

        string Url { get; }

        string ServerRelativeUrl { get; }

        IAveFolder ParentFolder { get; }

        IAveWeb Web { get; }

        Guid UniqueId { get; }

        DateTime TimeCreated { get; }

        DateTime TimeLastModified { get; }

        int Level { get; }

        IDictionary<string, object> Properties { get; }
    }

    public class LocalWeb : IAveWeb
    {
        // The opened drives by server-relative URL, for code that names a file by that URL alone.
        private static readonly ConcurrentDictionary<string, LocalWeb> openedWebs = new ConcurrentDictionary<string, LocalWeb>(StringComparer.OrdinalIgnoreCase);

        public LocalWeb(string url, string driveFolder)
        {
            Url = url.TrimEnd('/');
            DriveFolder = driveFolder;
            RoleDefinitions = new AveRoleDefinitionCollection();
            openedWebs[ServerRelativeUrl] = this;
        }

        public Guid ID
        {
            get
            {
                return HashCodeHelper.StringHash(Url.ToLowerInvariant() + "#web");
            }
        }

        public string Url { get; }

        public string DriveFolder { get; }

        public AveRoleDefinitionCollection RoleDefinitions { get; }

        public AveSite Site
        {
            get
            {
                return new AveSite(HashCodeHelper.StringHash(Url.ToLowerInvariant()));
            }
        }

        public string ServerRelativeUrl
        {
            get
            {
                return new Uri(Url).AbsolutePath.TrimEnd('/');
            }
        }

        public static string PersonalSiteUrl(string domain, string userPrincipalName)
        {
            string tenantName = domain.Split('.')[0];
            string personal = userPrincipalName.ToLowerInvariant().Replace("@", "_").Replace(".", "_");
            return "https://" + tenantName + "-my.sharepoint.com/personal/" + personal;
        }

        public static LocalWeb Find(string serverRelativeUrl)
        {
            string url = (serverRelativeUrl ?? string.Empty).TrimEnd('/') + "/";
            return openedWebs.Where(pair => url.StartsWith(pair.Key + "/", StringComparison.OrdinalIgnoreCase)).OrderByDescending(pair => pair.Key.Length).Select(pair => pair.Value).FirstOrDefault();
        }

        public IAveFile GetFile(string url)
        {
            string path = LocalPath(url);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file " + url + " is not in the drive.", path);
            }
            return new LocalFile(this, path);
        }

        public AveListItem GetListItem(string url)
        {
            string path = LocalPath(url);
            if (!File.Exists(path))
            {
                return null;
            }
            LocalItemMetadata metadata = LocalItemMetadata.Read(path);
            return new AveListItem(new AveRoleAssignmentCollection(metadata?.RoleAssignments, Site.ID), new AveList(this));
        }

        public List<IAveFile> GetFiles(string folderUrl)
        {
            string folder = LocalPath(folderUrl);
            if (!Directory.Exists(folder))
            {
                return new List<IAveFile>();
            }
            return Directory.EnumerateFiles(folder)
                .Where(path => !LocalItemMetadata.IsSideCar(path))
                .Select(path => (IAveFile)new LocalFile(this, path))
                .ToList();
        }

        // Takes a server-relative URL, an absolute URL of the site or a site-relative "Documents/..." URL.
        public string LocalPath(string serverRelativeUrl)
        {
            if (!Directory.Exists(DriveFolder))
            {
                throw new DirectoryNotFoundException("The OneDrive of " + Url + " is not found.");
            }
            string url = serverRelativeUrl ?? string.Empty;
            if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                url = new Uri(url).AbsolutePath;
            }
            string path = Uri.UnescapeDataString(url);
            if (path.StartsWith(ServerRelativeUrl, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(ServerRelativeUrl.Length);
            }
            string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 0 && string.Equals(parts[0], "Documents", StringComparison.OrdinalIgnoreCase))
            {
                parts = parts.Skip(1).ToArray();
            }
            if (parts.Any(part => part == ".."))
            {
                throw new ArgumentException("The path leaves the drive: " + serverRelativeUrl);
            }
            return Path.Combine(new[] { DriveFolder }.Concat(parts).ToArray());
        }

        public string SiteRelativeUrl(string localPath)
        {
            string relative = Path.GetRelativePath(DriveFolder, localPath).Replace(Path.DirectorySeparatorChar, '/');
            return "Documents/" + relative;
        }
    }

    public class LocalFolder : IAveFolder
    {
        public LocalFolder(string serverRelativeUrl)
        {
            ServerRelativeUrl = serverRelativeUrl.TrimEnd('/');
        }

        public string ServerRelativeUrl { get; }
    }

    public class LocalFile : IAveFile
    {
        public LocalFile(LocalWeb web, string localPath)
        {
            Name = Path.GetFileName(localPath);
            Exists = File.Exists(localPath);
            Url = web.SiteRelativeUrl(localPath);
            Web = web;
            ServerRelativeUrl = web.ServerRelativeUrl + "/" + Url;
            Properties = new Dictionary<string, object>();
            LocalItemMetadata metadata = Exists ? LocalItemMetadata.Read(localPath) : null;
            UniqueId = metadata?.UniqueId ?? HashCodeHelper.StringHash(web.ServerRelativeUrl.ToLowerInvariant() + "/" + Url.ToLowerInvariant());
            Level = metadata?.Level ?? (int)SPFile.SPFileLevel.Published;
            if (Exists)
            {
                TimeCreated = metadata?.TimeCreated ?? LocalItemMetadata.ToWholeSeconds(File.GetCreationTimeUtc(localPath));
                TimeLastModified = metadata?.TimeLastModified ?? LocalItemMetadata.ToWholeSeconds(File.GetLastWriteTimeUtc(localPath));
                Properties["Length"] = new FileInfo(localPath).Length;
                Properties["Modified"] = TimeLastModified;
            }
        }

        public Guid UniqueId { get; }

        public DateTime TimeCreated { get; }

        public DateTime TimeLastModified { get; }

        public int Level { get; }

        public bool Exists { get; }

        public string Name { get; }

        public string Url { get; }

        public string ServerRelativeUrl { get; }

        public IAveFolder ParentFolder
        {
            get
            {
                return new LocalFolder(ServerRelativeUrl.Substring(0, ServerRelativeUrl.LastIndexOf('/')));
            }
        }

        public IAveWeb Web { get; }

        public IDictionary<string, object> Properties { get; }
    }

    public static class SPService
    {
        public static IAveFile GetFile(IAveWeb web, string serverRelativeUrl)
        {
            LocalWeb localWeb = AsLocal(web);
            return new LocalFile(localWeb, localWeb.LocalPath(serverRelativeUrl));
        }

        public static async Task<IAveFile> UploadFileStream(IAveWeb web, Stream stream, string folderServerRelativeUrl, string fileName)
        {
            LocalWeb localWeb = AsLocal(web);
            string folder = localWeb.LocalPath(folderServerRelativeUrl);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, Path.GetFileName(fileName));
            using (FileStream output = File.Create(path))
            {
                await stream.CopyToAsync(output);
            }
            return new LocalFile(localWeb, path);
        }

        public static Task<IAveFolder> EnsureFolder(IAveWeb web, string parentUrl, string folderName, bool create)
        {
            LocalWeb localWeb = AsLocal(web);
            string serverRelativeUrl = parentUrl.TrimEnd('/') + "/" + folderName;
            string folder = localWeb.LocalPath(serverRelativeUrl);
            if (!Directory.Exists(folder))
            {
                if (!create)
                {
                    return Task.FromResult<IAveFolder>(null);
                }
                Directory.CreateDirectory(folder);
            }
            return Task.FromResult<IAveFolder>(new LocalFolder(serverRelativeUrl));
        }

        public static Task<IAveFolder> CreateFolder(IAveWeb web, string parentUrl, string folderName)
        {
            return EnsureFolder(web, parentUrl, folderName, true);
        }

        private static LocalWeb AsLocal(IAveWeb web)
        {
            LocalWeb localWeb = web as LocalWeb;
            if (localWeb == null)
            {
                throw new InvalidOperationException("The site " + web?.Url + " is not a tenant folder drive.");
            }
            return localWeb;
        }
    }
}
