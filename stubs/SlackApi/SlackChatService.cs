// Stands in for the Slack export reader of Util.SlackOfflineAPI (SlackChatService, Utils, Constant): reads a Slack export folder and files/<file id>/<file name> beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Util.SlackOfflineAPI.Objects;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Util.SlackOfflineAPI
{
    public class SlackChatService
    {
        private const string UsersJson = "users.json";
        private const string OrgUsersJson = "org_users.json";

        private readonly Lazy<List<User>> users;
        private readonly Lazy<List<Conversation>> channels;
        private readonly Lazy<List<Conversation>> groups;
        private readonly Lazy<List<Conversation>> multiPartyDirectMessages;
        private readonly Lazy<List<IM>> directMessages;
        private readonly Lazy<Dictionary<string, File>> files;

        public SlackChatService(string domainAndUserName, string password, string exportPath)
        {
            this.DomainAndUserName = domainAndUserName;
            this.Password = password;
            this.ExportPath = exportPath;
            this.UsersJsonName = UsersJson;
            this.users = new Lazy<List<User>>(() => this.ReadList<User>(this.UsersJsonName), true);
            this.channels = new Lazy<List<Conversation>>(() => this.ReadList<Conversation>("channels.json"), true);
            this.groups = new Lazy<List<Conversation>>(() => this.ReadList<Conversation>("groups.json"), true);
            this.multiPartyDirectMessages = new Lazy<List<Conversation>>(() => this.ReadList<Conversation>("mpims.json"), true);
            this.directMessages = new Lazy<List<IM>>(() => this.ReadList<IM>("dms.json"), true);
            this.files = new Lazy<Dictionary<string, File>>(this.IndexFiles, true);
        }

        public string DomainAndUserName { get; }

        public string Password { get; }

        public string ExportPath { get; }

        public string UsersJsonName { get; private set; }

        // Set by the wrapper that owns the job's encryption: wraps a written file stream with the job key.
        public Func<Stream, object, Stream> EncryptionStreamFactory { get; set; }

        // The export is a local folder; there is no share to open, only the folder to find.
        public void ConnectPath()
        {
            if (!Directory.Exists(this.ExportPath))
            {
                throw new DirectoryNotFoundException($"The Slack export folder '{this.ExportPath}' does not exist.");
            }
        }

        // Enterprise Grid exports list their users in org_users.json instead of users.json.
        public void ResetUsersJsonName()
        {
            this.UsersJsonName = !System.IO.File.Exists(Path.Combine(this.ExportPath, UsersJson))
                && System.IO.File.Exists(Path.Combine(this.ExportPath, OrgUsersJson))
                ? OrgUsersJson
                : UsersJson;
        }

        public List<User> GetUsers()
        {
            return this.users.Value;
        }

        public Task<User> GetUserById(string userId)
        {
            return Task.FromResult(this.users.Value.FirstOrDefault(user => string.Equals(user.Id, userId, StringComparison.OrdinalIgnoreCase)));
        }

        public Task<User> GetUserByEmail(string email)
        {
            return Task.FromResult(this.users.Value.FirstOrDefault(user => !string.IsNullOrEmpty(email)
                && string.Equals(user.Profile?.Email, email, StringComparison.OrdinalIgnoreCase)));
        }

        public List<Conversation> GetMultiPartyDirectMessages()
        {
            return this.multiPartyDirectMessages.Value;
        }

        public List<IM> GetDirectMessages()
        {
            return this.directMessages.Value;
        }

        // A conversation's folder is named after the channel, group or group DM, or after the DM's id.
        public List<MessageBase> GetMessages(string conversationIdOrName)
        {
            var folder = this.GetConversationFolder(conversationIdOrName);
            if (folder == null)
            {
                return new List<MessageBase>();
            }

            var messages = new List<MessageBase>();
            foreach (var dayFile in Directory.GetFiles(folder, "*.json").OrderBy(path => Path.GetFileName(path), StringComparer.Ordinal))
            {
                var day = JsonConvert.DeserializeObject<List<MessageBase>>(System.IO.File.ReadAllText(dayFile));
                if (day != null)
                {
                    messages.AddRange(day.Where(message => message != null));
                }
            }

            return messages.OrderBy(message => Utils.ToTimestampValue(message.Timestamp)).ToList();
        }

        public File GetFile(string fileId)
        {
            return fileId != null && this.files.Value.TryGetValue(fileId, out var file) ? file : null;
        }

        public async Task Download(File file, Stream destination)
        {
            using (var source = new FileStream(this.GetContentPath(file), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                await source.CopyToAsync(destination).ConfigureAwait(false);
            }
        }

        public async Task Download(File file, string localPath, object encryptionKey)
        {
            var directory = Path.GetDirectoryName(localPath);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (encryptionKey != null && this.EncryptionStreamFactory == null)
            {
                throw new InvalidOperationException("An encryption key was given but no EncryptionStreamFactory is set.");
            }

            using (var fileStream = new FileStream(localPath, FileMode.Create, FileAccess.Write))
            using (var destination = encryptionKey == null ? fileStream : this.EncryptionStreamFactory(fileStream, encryptionKey))
            {
                await this.Download(file, destination).ConfigureAwait(false);
            }
        }

        private string GetContentPath(File file)
        {
            if (string.IsNullOrEmpty(file?.Id))
            {
                throw new FileNotFoundException($"The Slack file has no id: {file?.UrlPrivateDownload}.");
            }

            var folder = Path.Combine(this.ExportPath, "files", file.Id);
            if (!string.IsNullOrEmpty(file.Name) && System.IO.File.Exists(Path.Combine(folder, file.Name)))
            {
                return Path.Combine(folder, file.Name);
            }

            var candidates = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            if (candidates.Length == 1)
            {
                return candidates[0];
            }

            throw new FileNotFoundException($"The content of Slack file {file.Id} ({file.Name}) is not in the export.", Path.Combine(folder, file.Name ?? string.Empty));
        }

        private string GetConversationFolder(string conversationIdOrName)
        {
            if (string.IsNullOrEmpty(conversationIdOrName))
            {
                return null;
            }

            var folder = Path.Combine(this.ExportPath, conversationIdOrName);
            if (Directory.Exists(folder))
            {
                return folder;
            }

            var conversation = this.channels.Value.Concat(this.groups.Value).Concat(this.multiPartyDirectMessages.Value)
                .FirstOrDefault(item => string.Equals(item.Id, conversationIdOrName, StringComparison.OrdinalIgnoreCase));
            if (conversation?.Name != null && Directory.Exists(Path.Combine(this.ExportPath, conversation.Name)))
            {
                return Path.Combine(this.ExportPath, conversation.Name);
            }

            return null;
        }

        // The export keeps files only inside messages: the last mention of an id (the newest) wins.
        private Dictionary<string, File> IndexFiles()
        {
            var index = new Dictionary<string, File>(StringComparer.OrdinalIgnoreCase);
            var folders = this.channels.Value.Concat(this.groups.Value).Concat(this.multiPartyDirectMessages.Value).Select(item => item.Name)
                .Concat(this.directMessages.Value.Select(item => item.Id))
                .Where(name => !string.IsNullOrEmpty(name))
                .Distinct();
            foreach (var folder in folders)
            {
                foreach (var message in this.GetMessages(folder))
                {
                    var messageFiles = (message.Files ?? new List<File>())
                        .Concat((message as MessageChangedMessage)?.OriginalMessage?.Files ?? new List<File>())
                        .Concat((message.Attachments ?? new List<Attachment>()).SelectMany(attachment => attachment.Files ?? new List<File>()));
                    foreach (var file in messageFiles.Where(item => !string.IsNullOrEmpty(item.Id)))
                    {
                        index[file.Id] = file;
                    }
                }
            }

            return index;
        }

        private List<T> ReadList<T>(string fileName)
        {
            var path = Path.Combine(this.ExportPath, fileName);
            if (!System.IO.File.Exists(path))
            {
                return new List<T>();
            }

            return JsonConvert.DeserializeObject<List<T>>(System.IO.File.ReadAllText(path)) ?? new List<T>();
        }
    }

    public static class Utils
    {
        // Slack timestamps are Unix seconds with a fraction ("1700000000.000200"); other text is read as a date.
        public static DateTime? ToDateTime(this string timestamp)
        {
            if (string.IsNullOrWhiteSpace(timestamp))
            {
                return null;
            }

            if (decimal.TryParse(timestamp, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            {
                return DateTime.UnixEpoch.AddTicks((long)(seconds * TimeSpan.TicksPerSecond));
            }

            if (DateTime.TryParse(timestamp, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date))
            {
                return DateTime.SpecifyKind(date, DateTimeKind.Utc);
            }

            return null;
        }

        public static DateTime? ToDateTime(this string timestamp, TimeZoneInfo timeZone)
        {
            var time = ToDateTime(timestamp);
            if (time == null || timeZone == null)
            {
                return time;
            }

            return TimeZoneInfo.ConvertTimeFromUtc(time.Value, timeZone);
        }

        public static string ToString(this DateTime time, TimeZoneInfo timeZone, string format)
        {
            var utc = time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : DateTime.SpecifyKind(time, DateTimeKind.Utc);
            var zoned = timeZone == null ? utc : TimeZoneInfo.ConvertTimeFromUtc(utc, timeZone);
            return string.IsNullOrEmpty(format) ? zoned.ToString(CultureInfo.InvariantCulture) : zoned.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        internal static decimal ToTimestampValue(string timestamp)
        {
            return decimal.TryParse(timestamp, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }
    }

    public static class Constant
    {
        public const string MAIL_PREFIX = "mailto:";
    }
}
