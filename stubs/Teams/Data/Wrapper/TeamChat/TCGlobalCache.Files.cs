// Stands in for the OneDrive file listing of Data.Wrapper.TeamChat.TCGlobalCache: the archived chat files folder of the chat user's drive, by unique id and by URL.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Data.Wrapper.TeamChat.SPMT;
using RalmeNo.Wrapper.Common;

namespace Data.Wrapper.TeamChat
{
    public partial class TCGlobalCache
    {
        private readonly object listItemsLock = new object();

        private ConcurrentDictionary<string, SPFileStub> allListItems;

        private ConcurrentDictionary<string, IAveFile> listItemsByUrl;

        // Placeholder users take ids counting down from here, below every real principal id.
        public static int UserGroupIndexId { get; set; } = -1;

        public PackageData PackageData
        {
            get
            {
                return new PackageData(this);
            }
        }

        // The files of the archived chat files folder by lower-cased unique id; null until the chat user's drive is known.
        public IDictionary<string, SPFileStub> AllListItmes
        {
            get
            {
                return LoadListItems() ? allListItems : null;
            }
        }

        // The same files by URL: a server-relative URL and the absolute URL of a file are the same key.
        public IDictionary<string, IAveFile> AvelistItemCollection
        {
            get
            {
                return LoadListItems() ? listItemsByUrl : new ConcurrentDictionary<string, IAveFile>(new UrlKeyComparer());
            }
        }

        public void RecordListItem(IAveFile file, string replacedUrl)
        {
            if (!LoadListItems())
            {
                return;
            }
            if (replacedUrl != null)
            {
                listItemsByUrl.TryRemove(ServerRelativeUrl(replacedUrl), out _);
            }
            string key = ServerRelativeUrl(file.Url);
            if (listItemsByUrl.TryGetValue(key, out IAveFile previous) && previous.UniqueId != file.UniqueId)
            {
                allListItems.TryRemove(previous.UniqueId.ToString("D").ToLower(), out _);
            }
            listItemsByUrl[key] = file;
            allListItems[file.UniqueId.ToString("D").ToLower()] = SPFileStub.FromFile(file);
        }

        private bool LoadListItems()
        {
            if (allListItems != null)
            {
                return true;
            }
            if (UserSite == null || ChatUser?.UserDrive == null)
            {
                return false;
            }
            lock (listItemsLock)
            {
                if (allListItems == null)
                {
                    List<IAveFile> files = UserSite.GetFiles(PackageData.ReturnRelativeUrl());
                    listItemsByUrl = new ConcurrentDictionary<string, IAveFile>(files.ToDictionary(file => ServerRelativeUrl(file.Url), file => file), new UrlKeyComparer());
                    allListItems = new ConcurrentDictionary<string, SPFileStub>(files.GroupBy(file => file.UniqueId).ToDictionary(group => group.Key.ToString("D").ToLower(), group => SPFileStub.FromFile(group.First())), StringComparer.OrdinalIgnoreCase);
                }
            }
            return true;
        }

        private string ServerRelativeUrl(string url)
        {
            return url.StartsWith("/", StringComparison.Ordinal) || url.Contains("://") ? url : UserSite.ServerRelativeUrl + "/" + url;
        }

        private class UrlKeyComparer : IEqualityComparer<string>
        {
            public bool Equals(string first, string second)
            {
                return string.Equals(Normalize(first), Normalize(second), StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(string url)
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(Normalize(url));
            }

            private static string Normalize(string url)
            {
                string path = url ?? string.Empty;
                if (Uri.TryCreate(path, UriKind.Absolute, out Uri absolute) && (absolute.Scheme == Uri.UriSchemeHttps || absolute.Scheme == Uri.UriSchemeHttp))
                {
                    path = absolute.AbsolutePath;
                }
                return Uri.UnescapeDataString(path).TrimEnd('/');
            }
        }
    }
}
