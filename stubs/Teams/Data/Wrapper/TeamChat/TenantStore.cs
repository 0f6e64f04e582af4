// Stands in for Microsoft Graph and the tenant's OneDrive: reads and writes a local Teams tenant folder in Graph's JSON shapes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Util.Graph;

namespace Data.Wrapper.TeamChat
{
    internal class TenantStore
    {
        private static readonly ConcurrentDictionary<string, TenantStore> openStores = new ConcurrentDictionary<string, TenantStore>(StringComparer.Ordinal);

        private static readonly Regex hostedContentReference = new Regex(@"\.\./hostedContents/(?<id>[^/""']+)/\$value", RegexOptions.Compiled);

        private static readonly Regex hostedContentUrl = new Regex(@"chats/(?<chat>[^/]+)/messages/[^/]+/hostedContents/(?<id>[^/?]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex mentionTag = new Regex(@"<at\s+id=""(?<id>\d+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex attachmentTag = new Regex(@"<attachment\s+id=""(?<id>[^""]*)""", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private readonly object writeLock = new object();

        private readonly List<User> users;

        private readonly List<Chat> chats;

        private readonly Dictionary<string, JArray> messages = new Dictionary<string, JArray>(StringComparer.OrdinalIgnoreCase);

        private long lastMessageId;

        private TenantStore(string root)
        {
            Root = root;
            JObject tenant = File.Exists(Path.Combine(root, "tenant.json")) ? JObject.Parse(File.ReadAllText(Path.Combine(root, "tenant.json"))) : new JObject();
            TenantId = (string)tenant["id"] ?? Guid.Empty.ToString();
            Domain = (string)tenant["domain"] ?? "contoso.onmicrosoft.com";
            ServiceAccountId = (string)tenant["serviceAccount"];
            users = ReadList<User>(Path.Combine(root, "users.json"));
            chats = ReadList<Chat>(Path.Combine(root, "chats.json"));
        }

        public string Root { get; }

        public string TenantId { get; }

        public string Domain { get; }

        public string ServiceAccountId { get; }

        public IReadOnlyList<User> Users
        {
            get
            {
                return users;
            }
        }

        public static TenantStore Open(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("The Teams tenant folder is not found: " + folder);
            }
            return openStores.GetOrAdd(Path.GetFullPath(folder), path => new TenantStore(path));
        }

        public List<Chat> GetChats()
        {
            lock (writeLock)
            {
                return chats.Select(chat => chat.Clone<Chat>()).ToList();
            }
        }

        public Chat FindChat(string chatId)
        {
            lock (writeLock)
            {
                Chat chat = chats.FirstOrDefault(item => string.Equals(item.Id, chatId, StringComparison.OrdinalIgnoreCase));
                return chat?.Clone<Chat>();
            }
        }

        public List<GraphMessage> GetMessages(string chatId)
        {
            lock (writeLock)
            {
                // Every message of the chat comes back at once, in the order it was stored, with
                // no paging; Graph lists a chat's messages in pages that the caller follows one at
                // a time.
                return LoadMessages(chatId).Select(message => message.ToObject<GraphMessage>()).ToList();
            }
        }

        public List<TeamsTab> GetTabs(string chatId)
        {
            lock (writeLock)
            {
                return ReadList<TeamsTab>(ChatFile(chatId, "tabs.json"));
            }
        }

        public List<JObject> GetPinnedMessages(string chatId)
        {
            lock (writeLock)
            {
                return ReadList<JObject>(ChatFile(chatId, "pinnedMessages.json"));
            }
        }

        public byte[] ReadHostedContent(string url)
        {
            Match match = hostedContentUrl.Match(url ?? string.Empty);
            if (!match.Success)
            {
                return null;
            }
            string file = ChatFile(Uri.UnescapeDataString(match.Groups["chat"].Value), Path.Combine("hostedContents", Uri.UnescapeDataString(match.Groups["id"].Value)));
            // A URL that does not match, or content that was never written, gives null here; Graph
            // answers a request for missing hosted content with an HTTP error status, not an empty
            // result.
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public Chat CreateChat(Chat request, IEnumerable<TeamUser> members)
        {
            // Graph answers a one-on-one chat that has not exactly two members with a bad request.
            if (request.ChatType == ChatType.OneOnOne && members.Count() != 2)
            {
                throw new HttpRequestException("Bad Request: a oneOnOne chat must have exactly two members.", null, HttpStatusCode.BadRequest);
            }
            lock (writeLock)
            {
                // A one-on-one chat always gets a new id here, even when the same two users
                // already share one; Graph gives back the existing one-on-one chat instead of
                // creating a second.
                Chat chat = request.Clone<Chat>();
                chat.Id = "19:" + Guid.NewGuid().ToString("N") + "@thread.v2";
                chat.CreatedDateTime = DateTimeOffset.UtcNow;
                chat.ChatType = chat.ChatType ?? ChatType.Group;
                chat.Members = new List<TeamUser>();
                chats.Add(chat);
                Directory.CreateDirectory(ChatFolder(chat.Id));
                foreach (TeamUser member in members)
                {
                    AddMemberLocked(chat, member);
                }
                SaveChats();
                return chat.Clone<Chat>();
            }
        }

        public Chat UpdateChatTopic(string chatId, string topic)
        {
            lock (writeLock)
            {
                Chat chat = GetChatLocked(chatId);
                // The topic is set for any chat type in this stub, including one-on-one chats;
                // Graph accepts a topic only for group chats.
                chat.Topic = topic;
                SaveChats();
                return chat.Clone<Chat>();
            }
        }

        public TeamUser AddMember(string chatId, TeamUser member)
        {
            lock (writeLock)
            {
                TeamUser added = AddMemberLocked(GetChatLocked(chatId), member);
                SaveChats();
                return added.Clone<TeamUser>();
            }
        }

        public GraphMessage PostMessage(string chatId, RootMessage request, User sender)
        {
            lock (writeLock)
            {
                GetChatLocked(chatId);
                string messageId = NextMessageId();
                string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                string content = request.Body?.Content ?? string.Empty;
                List<GraphHostedContent> hostedContents = request.HostedContents ?? new List<GraphHostedContent>();
                foreach (Match reference in hostedContentReference.Matches(content).Cast<Match>().ToList())
                {
                    string temporaryId = reference.Groups["id"].Value;
                    GraphHostedContent hostedContent = hostedContents.FirstOrDefault(item => item.TemporaryId == temporaryId);
                    if (hostedContent == null || string.IsNullOrEmpty(hostedContent.ContentBytes))
                    {
                        throw new InvalidOperationException("The message references hosted content " + temporaryId + " that the request does not carry.");
                    }
                    string contentId = Guid.NewGuid().ToString("N");
                    string file = ChatFile(chatId, Path.Combine("hostedContents", contentId));
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, Convert.FromBase64String(hostedContent.ContentBytes));
                    content = content.Replace(reference.Value, string.Format("https://graph.microsoft.com/v1.0/chats/{0}/messages/{1}/hostedContents/{2}/$value", chatId, messageId, contentId));
                }
                List<GraphMention> mentions = request.Mentions ?? new List<GraphMention>();
                foreach (Match tag in mentionTag.Matches(content))
                {
                    if (!mentions.Any(mention => mention.Id.ToString(CultureInfo.InvariantCulture) == tag.Groups["id"].Value))
                    {
                        throw new InvalidOperationException("The message body mentions id " + tag.Groups["id"].Value + " that the mentions list does not carry.");
                    }
                }
                HashSet<string> bodyAttachmentIds = new HashSet<string>(attachmentTag.Matches(content).Select(tag => tag.Groups["id"].Value), StringComparer.OrdinalIgnoreCase);
                if (!bodyAttachmentIds.SetEquals((request.Attachments ?? new List<GraphMessageAttachment>()).Select(attachment => attachment.Id)))
                {
                    throw new InvalidOperationException("The attachment ids of the message body and of its attachments differ.");
                }
                JObject message = JObject.FromObject(request);
                message.Remove("hostedContents");
                message["id"] = messageId;
                message["chatId"] = chatId;
                message["messageType"] = "message";
                message["createdDateTime"] = now;
                message["lastModifiedDateTime"] = now;
                message["importance"] = string.IsNullOrEmpty(request.Importance) ? "normal" : request.Importance;
                message["body"] = JObject.FromObject(new GraphMessageBody { ContentType = request.Body?.ContentType ?? "html", Content = content });
                message["from"] = sender == null ? null : JObject.FromObject(new GraphIdentitySet { User = new GraphMessageIdentityForUser { Id = sender.Id, DisplayName = sender.DisplayName, UserIdentityType = "aadUser" } });
                LoadMessages(chatId).Add(message);
                SaveMessages(chatId);
                return message.ToObject<GraphMessage>();
            }
        }

        public TeamsTab SaveTab(string chatId, string tabId, TeamTabCreationInfo request)
        {
            lock (writeLock)
            {
                GetChatLocked(chatId);
                List<TeamsTab> tabs = ReadList<TeamsTab>(ChatFile(chatId, "tabs.json"));
                TeamsTab tab = tabs.FirstOrDefault(item => string.Equals(item.Id, tabId, StringComparison.OrdinalIgnoreCase));
                if (tab == null)
                {
                    tab = new TeamsTab { Id = Guid.NewGuid().ToString() };
                    tabs.Add(tab);
                }
                string appId = request.TeamsAppId?.Split('/').Last();
                tab.DisplayName = request.DisplayName;
                tab.Configuration = request.Configuration;
                tab.TeamsApp = new TeamsApp { Id = appId };
                tab.TeamsAppId = appId;
                tab.WebUrl = string.Format(TCConstant.TeamTabWebUrl, tab.Id) + "?chatId=" + Uri.EscapeDataString(chatId);
                WriteJson(ChatFile(chatId, "tabs.json"), tabs);
                return tab;
            }
        }

        // A chat's HTML history pages: chats/<chat id>/htmlPages/<name>, null when the page was not written.
        public string ReadMessageHtml(string chatId, string name)
        {
            lock (writeLock)
            {
                string file = ChatFile(chatId, Path.Combine("htmlPages", SafeName(name)));
                return File.Exists(file) ? File.ReadAllText(file) : null;
            }
        }

        public string MessageHtmlUrl(string chatId, string name)
        {
            return new Uri(ChatFile(chatId, Path.Combine("htmlPages", SafeName(name)))).AbsoluteUri;
        }

        public void SaveMessageHtml(string chatId, string name, string content)
        {
            lock (writeLock)
            {
                GetChatLocked(chatId);
                string file = ChatFile(chatId, Path.Combine("htmlPages", SafeName(name)));
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, content ?? string.Empty);
            }
        }

        public bool SetPinned(string chatId, string messageId, bool pinned)
        {
            lock (writeLock)
            {
                GetChatLocked(chatId);
                List<JObject> pins = ReadList<JObject>(ChatFile(chatId, "pinnedMessages.json"));
                JObject existing = pins.FirstOrDefault(pin => string.Equals((string)pin["message"]?["id"], messageId, StringComparison.OrdinalIgnoreCase));
                if (pinned && existing == null)
                {
                    JObject message = LoadMessages(chatId).OfType<JObject>().FirstOrDefault(item => string.Equals((string)item["id"], messageId, StringComparison.OrdinalIgnoreCase));
                    if (message == null)
                    {
                        throw new InvalidOperationException("The message " + messageId + " is not in chat " + chatId + ".");
                    }
                    pins.Add(new JObject { ["id"] = Guid.NewGuid().ToString("N"), ["message"] = message.DeepClone() });
                }
                else if (!pinned && existing != null)
                {
                    pins.Remove(existing);
                }
                else
                {
                    return false;
                }
                WriteJson(ChatFile(chatId, "pinnedMessages.json"), pins);
                return true;
            }
        }

        public string DriveFolder(string userId)
        {
            return Path.Combine(Root, "drives", SafeName(userId));
        }

        public User FindUser(string idOrName)
        {
            if (string.IsNullOrEmpty(idOrName))
            {
                return null;
            }
            return users.FirstOrDefault(user => string.Equals(user.Id, idOrName, StringComparison.OrdinalIgnoreCase))
                ?? users.FirstOrDefault(user => string.Equals(user.UserPrincipalName, idOrName, StringComparison.OrdinalIgnoreCase))
                ?? users.FirstOrDefault(user => string.Equals(user.Mail, idOrName, StringComparison.OrdinalIgnoreCase));
        }

        private TeamUser AddMemberLocked(Chat chat, TeamUser member)
        {
            string userId = member.UserId ?? UserIdFromBinding(member.UserDatBinding);
            User user = FindUser(userId) ?? FindUser(member.UserPrincipalName) ?? FindUser(member.Email);
            if (user == null)
            {
                throw new InvalidOperationException("The user " + (userId ?? member.UserPrincipalName ?? member.Email) + " is not in tenant " + Domain + ".");
            }
            TeamUser existing = chat.Members.FirstOrDefault(item => string.Equals(item.UserId, user.Id, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                if (member.VisibleHistoryStartDateTime != null)
                {
                    existing.VisibleHistoryStartDateTime = member.VisibleHistoryStartDateTime;
                }
                return existing;
            }
            TeamUser added = new TeamUser
            {
                Id = Guid.NewGuid().ToString("N"),
                UserId = user.Id,
                DisplayName = user.DisplayName,
                Email = user.Mail ?? user.UserPrincipalName,
                UserPrincipalName = user.UserPrincipalName,
                TenantId = TenantId,
                Roles = member.Roles ?? new List<string> { "owner" },
                VisibleHistoryStartDateTime = member.VisibleHistoryStartDateTime ?? TCConstant.VisibleHistoryStartDateTimeMinTime
            };
            chat.Members.Add(added);
            return added;
        }

        private static string UserIdFromBinding(string binding)
        {
            if (string.IsNullOrEmpty(binding))
            {
                return null;
            }
            Match match = Regex.Match(binding, @"users\('?(?<id>[^')]+)'?\)");
            return match.Success ? match.Groups["id"].Value : null;
        }

        private Chat GetChatLocked(string chatId)
        {
            Chat chat = chats.FirstOrDefault(item => string.Equals(item.Id, chatId, StringComparison.OrdinalIgnoreCase));
            if (chat == null)
            {
                // A chat id that is not in the tenant throws InvalidOperationException here, while
                // Graph answers such a request with an HTTP error status. So callers that look for
                // an HttpRequestException do not see this case the way they would against Graph.
                throw new InvalidOperationException("The chat " + chatId + " is not in tenant " + Domain + ".");
            }
            chat.Members = chat.Members ?? new List<TeamUser>();
            return chat;
        }

        private string NextMessageId()
        {
            long candidate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            lastMessageId = Math.Max(candidate, lastMessageId + 1);
            return lastMessageId.ToString(CultureInfo.InvariantCulture);
        }

        private JArray LoadMessages(string chatId)
        {
            if (!messages.TryGetValue(chatId, out JArray list))
            {
                string file = ChatFile(chatId, "messages.json");
                list = new JArray(ReadList<JObject>(file));
                messages[chatId] = list;
            }
            return list;
        }

        private void SaveMessages(string chatId)
        {
            WriteJson(ChatFile(chatId, "messages.json"), messages[chatId]);
        }

        private void SaveChats()
        {
            WriteJson(Path.Combine(Root, "chats.json"), chats);
        }

        private string ChatFolder(string chatId)
        {
            return Path.Combine(Root, "chats", SafeName(chatId));
        }

        private string ChatFile(string chatId, string name)
        {
            return Path.Combine(ChatFolder(chatId), name);
        }

        private static string SafeName(string name)
        {
            return string.Join("_", (name ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
        }

        private static List<T> ReadList<T>(string file)
        {
            if (!File.Exists(file))
            {
                return new List<T>();
            }
            JToken token;
            using (JsonTextReader reader = new JsonTextReader(new StreamReader(file)) { DateParseHandling = DateParseHandling.None })
            {
                token = JToken.ReadFrom(reader);
            }
            if (token is JObject wrapper && wrapper["value"] is JArray values)
            {
                token = values;
            }
            return token.ToObject<List<T>>() ?? new List<T>();
        }

        private static void WriteJson(string file, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string temporary = file + ".tmp";
            File.WriteAllText(temporary, JsonConvert.SerializeObject(value, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            File.Move(temporary, file, true);
        }
    }
}
