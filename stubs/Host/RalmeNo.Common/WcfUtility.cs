// Stand-in for the manager-service proxy factory (RalmeNo.Common.WcfUtility) and the manager's incremental store, kept in a local folder.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using RalmeNo.Adonis.Migration.Contract.googleChat;
using RalmeNo.Adonis.Migration.Contract.SlackChat;
using RalmeNo.Adonis.Migration.Contract.TeamChat;
using RalmeNo.Adonis.Migration.Contract.TeamChat.Object;

namespace RalmeNo.Common
{
    public static class WcfUtility
    {
        public static string ManagerFolder { get; set; } = Path.Combine(Environment.CurrentDirectory, "manager");

        public static T GetManagerService<T>() where T : class
        {
            if (typeof(T) == typeof(IMTeamChatMigrationIncrementalService))
            {
                return new ManagerIncrementalStore("TeamChat", ManagerFolder) as T;
            }
            if (typeof(T) == typeof(IMSlackChatMigrationIncrementalService))
            {
                return new ManagerIncrementalStore("SlackChat", ManagerFolder) as T;
            }
            if (typeof(T) == typeof(IMGoogleChatMigrationIncrementalService))
            {
                return new ManagerIncrementalStore("GoogleChat", ManagerFolder) as T;
            }
            throw new NotSupportedException("No manager service is available for " + typeof(T).FullName + ".");
        }
    }

    public class ManagerIncrementalStore : IMTeamChatMigrationIncrementalService, IMSlackChatMigrationIncrementalService, IMGoogleChatMigrationIncrementalService
    {
        private static readonly object storeLock = new object();

        private readonly string rootFolder;

        public ManagerIncrementalStore(string kind, string managerFolder)
        {
            rootFolder = Path.Combine(managerFolder, kind);
        }

        public void SaveChatMapping(SaveChatMappingRequest request)
        {
            lock (storeLock)
            {
                string path = ItemPath(request.SrcTenantId, request.DestTenantId, "chats", request.SrcId);
                SaveChatMappingRequest stored = ReadJson<SaveChatMappingRequest>(path);
                SaveChatMappingRequest copy = JsonConvert.DeserializeObject<SaveChatMappingRequest>(JsonConvert.SerializeObject(request));
                if (stored != null && copy.ChatToken == null)
                {
                    copy.ChatToken = stored.ChatToken;
                }
                WriteJson(path, copy);
            }
        }

        public GetChatMappingAndMessageResponse GetChatMappingAndMessage(GetChatMappingAndMessageRequest request)
        {
            lock (storeLock)
            {
                GetChatMappingAndMessageResponse response = new GetChatMappingAndMessageResponse();
                SaveChatMappingRequest stored = ReadJson<SaveChatMappingRequest>(ItemPath(request.SrcTenantId, request.DestTenantId, "chats", request.SrcId));
                if (stored != null)
                {
                    response.DestId = stored.DestId;
                    response.ChatToken = stored.ChatToken;
                    response.SrcChatCreateTime = stored.SrcChatCreateTime;
                    response.DestChatCreateTime = stored.DestChatCreateTime;
                }
                string dbPath = DatabaseFilePath(request.SrcTenantId, request.DestTenantId, request.FileName);
                if (File.Exists(dbPath))
                {
                    response.Bytes = File.ReadAllBytes(dbPath);
                }
                return response;
            }
        }

        public void SaveChatMessageDBFile(SaveChatMessageDBFileRequest request)
        {
            byte[] bytes = request.Bytes;
            string dbPath = DatabaseFilePath(request.SrcTenantId, request.DestTenantId, request.FileName);
            lock (storeLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
                File.WriteAllBytes(dbPath, bytes ?? new byte[0]);
            }
        }

        public GetSyncTokenResponse GetSyncToken(GetSyncTokenRequest request)
        {
            lock (storeLock)
            {
                string path = ItemPath(request.SrcTenantId, request.DestTenantId, "tokens", request.SrcId);
                GetSyncTokenRequest holder = ReadJson<GetSyncTokenRequest>(path);
                bool heldByOther = holder != null
                    && holder.ExpiresOn > DateTimeOffset.UtcNow
                    && !string.Equals(holder.MappingIdentity, request.MappingIdentity, StringComparison.OrdinalIgnoreCase);
                if (heldByOther)
                {
                    return new GetSyncTokenResponse { MappingIdentity = holder.MappingIdentity, ExpiresOn = holder.ExpiresOn };
                }
                WriteJson(path, request);
                return new GetSyncTokenResponse { MappingIdentity = request.MappingIdentity, ExpiresOn = request.ExpiresOn };
            }
        }

        public void ReleaseToken(ReleaseTokenRequest request)
        {
            if (request.ids == null)
            {
                return;
            }
            lock (storeLock)
            {
                foreach (string id in request.ids)
                {
                    string path = ItemPath(request.SrcTenantId, request.DestTenantId, "tokens", id);
                    GetSyncTokenRequest holder = ReadJson<GetSyncTokenRequest>(path);
                    if (holder != null && (string.IsNullOrEmpty(request.JobMappingId) || string.Equals(holder.JobMappingId, request.JobMappingId, StringComparison.OrdinalIgnoreCase)))
                    {
                        File.Delete(path);
                    }
                }
            }
        }

        private string TenantFolder(string srcTenantId, string destTenantId)
        {
            return Path.Combine(rootFolder, SafeName(srcTenantId ?? "none") + "__" + SafeName(destTenantId ?? "none"));
        }

        private string ItemPath(string srcTenantId, string destTenantId, string folder, string srcId)
        {
            return Path.Combine(TenantFolder(srcTenantId, destTenantId), folder, Hash(srcId ?? string.Empty) + ".json");
        }

        private string DatabaseFilePath(string srcTenantId, string destTenantId, string fileName)
        {
            return Path.Combine(TenantFolder(srcTenantId, destTenantId), "dbfiles", SafeName(fileName ?? string.Empty));
        }

        private static string SafeName(string value)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            string safe = new string(value.Select(character => invalid.Contains(character) ? '_' : character).ToArray());
            return safe.Length > 120 ? Hash(value) : safe;
        }

        private static string Hash(string value)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(value))).ToLowerInvariant();
        }

        private static T ReadJson<T>(string path) where T : class
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : null;
        }

        private static void WriteJson(string path, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
