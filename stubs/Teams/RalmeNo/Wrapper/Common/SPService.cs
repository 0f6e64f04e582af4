// Stands in for RalmeNo.Wrapper.Common (IAveWeb, IAveFolder, IAveFile, SPService): the SharePoint/OneDrive client, on a user's drives/<user id> folder of the tenant.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace RalmeNo.Wrapper.Common
{
    public interface IAveWeb
    {
        string Url { get; }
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

        IDictionary<string, object> Properties { get; }
    }

    public class LocalWeb : IAveWeb
    {
        public LocalWeb(string url, string driveFolder)
        {
            Url = url.TrimEnd('/');
            DriveFolder = driveFolder;
        }

        public string Url { get; }

        public string DriveFolder { get; }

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

        public string LocalPath(string serverRelativeUrl)
        {
            string path = Uri.UnescapeDataString(serverRelativeUrl ?? string.Empty);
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
            Properties = new Dictionary<string, object>();
            if (Exists)
            {
                Properties["Length"] = new FileInfo(localPath).Length;
                Properties["Modified"] = File.GetLastWriteTimeUtc(localPath);
            }
        }

        public bool Exists { get; }

        public string Name { get; }

        public string Url { get; }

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
