// Stands in for the Google Chat, Directory and Drive APIs: reads a local Google Chat folder (users.json, spaces.json, spaces/<id>/members.json and messages.json, attachments/<id>) in the APIs' JSON shapes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RalmeNo.GoogleMigration.GSuite.Admin;

namespace Data.Wrapper.GoogleChat
{
    internal class GoogleChatStore
    {
        public const string SpacePrefix = "spaces/";

        private static readonly ConcurrentDictionary<string, GoogleChatStore> openStores = new ConcurrentDictionary<string, GoogleChatStore>(StringComparer.Ordinal);

        private readonly ConcurrentDictionary<string, List<JObject>> members = new ConcurrentDictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, List<JObject>> messages = new ConcurrentDictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);

        private GoogleChatStore(string root)
        {
            Root = root;
            Users = ReadList(Path.Combine(root, "users.json"), "users").Select(GoogleUser.FromDirectoryUser).ToList();
            Spaces = ReadList(Path.Combine(root, "spaces.json"), "spaces");
        }

        public string Root { get; }

        public List<GoogleUser> Users { get; }

        /// <summary>
        /// Every space in spaces.json is listed, whoever the scope user is, while the Chat API's
        /// spaces.list returns only the spaces the calling user is a member of.
        /// </summary>
        public List<JObject> Spaces { get; }

        public static GoogleChatStore Open(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("The Google Chat folder is not found: " + folder);
            }
            return openStores.GetOrAdd(Path.GetFullPath(folder), path => new GoogleChatStore(path));
        }

        public static string ToSpaceName(string spaceIdOrName)
        {
            if (string.IsNullOrEmpty(spaceIdOrName))
            {
                return spaceIdOrName;
            }
            return spaceIdOrName.StartsWith(SpacePrefix, StringComparison.OrdinalIgnoreCase) ? spaceIdOrName : SpacePrefix + spaceIdOrName;
        }

        public GoogleUser FindUser(string idOrEmail)
        {
            if (string.IsNullOrEmpty(idOrEmail))
            {
                return null;
            }
            return Users.FirstOrDefault(user => user.Matches(idOrEmail));
        }

        public List<JObject> GetMembers(string spaceName)
        {
            // A space with no members.json gets an empty list here, while the Chat API answers a
            // request for a space it cannot find with a not-found error.
            return members.GetOrAdd(spaceName, name => ReadList(SpaceFile(name, "members.json"), "memberships"));
        }

        public List<JObject> GetMessages(string spaceName)
        {
            return messages.GetOrAdd(spaceName, name => ReadList(SpaceFile(name, "messages.json"), "messages"));
        }

        public string FindAttachmentFile(IEnumerable<string> candidateIds)
        {
            foreach (string id in candidateIds.Where(id => !string.IsNullOrEmpty(id)))
            {
                string path = Path.Combine(Root, "attachments", id.Replace('/', Path.DirectorySeparatorChar));
                if (File.Exists(path))
                {
                    return path;
                }
                path = Path.Combine(Root, "attachments", LastSegment(id));
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }

        public static string LastSegment(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                return resourceName;
            }
            int slash = resourceName.LastIndexOf('/');
            return slash < 0 ? resourceName : resourceName.Substring(slash + 1);
        }

        private string SpaceFile(string spaceName, string fileName)
        {
            return Path.Combine(Root, "spaces", LastSegment(spaceName), fileName);
        }

        private static List<JObject> ReadList(string path, string listProperty)
        {
            if (!File.Exists(path))
            {
                return new List<JObject>();
            }
            JToken token;
            using (JsonTextReader reader = new JsonTextReader(new StreamReader(path)) { DateParseHandling = DateParseHandling.None })
            {
                token = JToken.ReadFrom(reader);
            }
            JArray list = token as JArray ?? token[listProperty] as JArray ?? new JArray();
            return list.OfType<JObject>().ToList();
        }
    }
}
