/*
 * Runs the Teams-to-Teams migration end to end against JSON tenant folders and checks the
 * destination files and printed results. The helpers at the bottom build a source tenant with the
 * first user plus any others and a fixed three-user destination. They also append chats to
 * chats.json, run the job with a fresh policy file, and read results back with timestamps kept as
 * strings. The destination counterpart of the second user has a different local part, so tests
 * choose between a domain mapping, which cannot reach that user, and a user mapping by address or
 * id.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TeamChat.Tests
{
    public class TeamsMigrationTests
    {
        private static readonly string[] Alice = { "u1", "Alice", "alice@contoso.com" };
        private static readonly string[] Bob = { "u2", "Bob", "bob@contoso.com" };
        private static readonly string[] Carol = { "u3", "Carol", "carol@contoso.com" };
        private static readonly string[] DestinationAlice = { "d1", "Alice", "alice@fabrikam.com" };
        /// <summary>
        /// Only this user's address differs from the source by more than the domain, so the domain
        /// mapping alone cannot match it.
        /// </summary>
        private static readonly string[] DestinationBob = { "d2", "Bob", "robert@fabrikam.com" };
        private static readonly string[] DestinationCarol = { "d3", "Carol", "carol@fabrikam.com" };
        /// <summary>
        /// Maps the source domain to the destination domain; most tests include it in their policy.
        /// </summary>
        private static readonly object DomainMapping = new { Items = new[] { new { SourceValue = "contoso.com", DestinationValue = "fabrikam.com" } } };

        [Fact]
        public void GroupChatIsCreatedWithItsMembersAndMessagesMentionTheMappedUser()
        {
            string source = SourceTenant(Bob);
            Chat(source, "19:group", "group", "Project", Alice, Bob);
            Dictionary<string, object> mention = JobProcess.Message("1", Alice, "<p>Hello <at id=\"0\">Bob</at></p>", "2024-01-02T10:01:00Z");
            // Message 1 mentions the source user u2 by id; the destination copy must name d2
            // instead.
            mention["mentions"] = new[] { new { id = 0, mentionText = "Bob", mentioned = new { user = new { id = "u2", displayName = "Bob", userIdentityType = "aadUser" } } } };
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "messages.json"), new[] { mention, JobProcess.Message("2", Bob, "<p>Hi</p>", "2024-01-02T10:02:00Z") });
            string destination = DestinationTenant();

            // Here the user mapping is keyed by the source address.
            var (exitCode, output) = Migrate(source, destination, new { DomainMapping, UserMapping = new { Items = new[] { new { SourceValue = "bob@contoso.com", DestinationValue = "robert@fabrikam.com" } } } });

            Assert.Equal(0, exitCode);
            Assert.Contains("Successful Chat Project", output);
            Assert.Contains("Successful Message 1", output);
            JObject chat = DestinationChats(destination).Single();
            Assert.Equal("Project", (string)chat["topic"]);
            // Assert.Subset takes the superset first, so the destination members must include at
            // least d1 and d2.
            Assert.Subset(new HashSet<string>(chat["members"].Select(member => (string)member["userId"])), new HashSet<string> { "d1", "d2" });
            JArray messages = Messages(destination, chat);
            Assert.Equal(2, messages.Count);
            // The mention tag in the body is kept as is; only the mentioned user id changes.
            Assert.Contains("<at id=\"0\">Bob</at>", (string)messages[0]["body"]["content"]);
            Assert.Equal("d2", (string)messages[0]["mentions"][0]["mentioned"]["user"]["id"]);
        }

        /// <summary>
        /// Bob is robert@fabrikam.com in the destination: the domain mapping alone misses him, a user
        /// mapping finds him, and a one-on-one chat needs him to be created; a chat after it goes on.
        /// </summary>
        [Theory]
        [InlineData("domain", false)]
        [InlineData("user", true)]
        public void OneOnOneChatNeedsItsOtherMemberMapped(string rule, bool created)
        {
            string source = SourceTenant(Bob, Carol);
            Chat(source, "19:one", "oneOnOne", null, Alice, Bob);
            // A group chat listed after the one-on-one checks that a failure on the first does not
            // stop the second.
            Chat(source, "19:group", "group", "Project", Alice, Carol);
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:one", "messages.json"), new[] { JobProcess.Message("1", Bob, "<p>Hi</p>", "2024-01-01T10:01:00Z") });
            string destination = DestinationTenant();
            // The user rule maps the second user by source id u2 rather than by address.
            object policy = rule == "domain" ? new { DomainMapping }
                : (object)new { DomainMapping, UserMapping = new { Items = new[] { new { SourceValue = "u2", DestinationValue = "robert@fabrikam.com" } } } };

            var (exitCode, output) = Migrate(source, destination, policy);

            Assert.Equal(0, exitCode);
            Assert.Contains("Successful Chat Project", output);
            if (created)
            {
                Assert.Contains("Successful Chat 19:one", output);
                Assert.Contains(DestinationChats(destination).Single(chat => (string)chat["chatType"] == "oneOnOne")["members"], member => (string)member["userId"] == "d2");
            }
            else
            {
                // Without a match the one-on-one chat is rejected with the destination's
                // two-member error, leaving only the group chat.
                Assert.Contains("Failed Chat 19:one Bad Request: a oneOnOne chat must have exactly two members.", output);
                Assert.Equal("Project", (string)DestinationChats(destination).Single()["topic"]);
            }
        }

        [Fact]
        public void SecondRunPostsOnlyNewMessagesIntoTheSameChat()
        {
            string source = SourceTenant(Bob);
            Chat(source, "19:group", "group", "Project", Alice, Bob);
            string messagesFile = Path.Combine(source, "chats", "19:group", "messages.json");
            List<Dictionary<string, object>> sourceMessages = new List<Dictionary<string, object>> { JobProcess.Message("1", Alice, "<p>one</p>", "2024-01-02T10:01:00Z"), JobProcess.Message("2", Bob, "<p>two</p>", "2024-01-02T10:02:00Z") };
            JobProcess.WriteJson(messagesFile, sourceMessages);
            string destination = DestinationTenant();
            string job = JobProcess.NewFolder();
            // IsMergeMessages is set for both runs; after them the destination chat is expected to
            // hold two messages, the second containing the new text and not the older "two".
            object policy = new { DomainMapping, UserMapping = new { Items = new[] { new { SourceValue = "u2", DestinationValue = "d2" } } }, Properties = new { IsMergeMessages = true } };
            // The first run's result is not checked; it shares the job folder with the second run
            // so the second can post only message 3.
            Migrate(source, destination, policy, job);
            sourceMessages.Add(JobProcess.Message("3", Bob, "<p>three</p>", "2024-01-02T11:00:00Z"));
            JobProcess.WriteJson(messagesFile, sourceMessages);

            var (exitCode, output) = Migrate(source, destination, policy, job);

            Assert.Equal(0, exitCode);
            Assert.Contains("Successful Message 3", output);
            Assert.DoesNotContain("Successful Message 1", output);
            JArray messages = Messages(destination, DestinationChats(destination).Single());
            Assert.Equal(2, messages.Count);
            Assert.Contains("three", (string)messages[1]["body"]["content"]);
            Assert.DoesNotContain("two", (string)messages[1]["body"]["content"]);
        }

        [Fact]
        public void MemberWithPartialHistorySeesFromTheFirstMessageAfterItsStart()
        {
            string source = SourceTenant(Bob, Carol);
            Dictionary<string, object> lateCarol = JobProcess.Member("t1", Carol);
            // This member's history starts between message 1 and message 2, so the destination
            // start is expected to equal message 2's created time.
            lateCarol["visibleHistoryStartDateTime"] = "2024-01-02T10:01:30Z";
            JobProcess.WriteJson(Path.Combine(source, "chats.json"), new[] { new { id = "19:group", chatType = "group", topic = "Project", createdDateTime = "2024-01-02T10:00:00Z", members = new[] { JobProcess.Member("t1", Alice), JobProcess.Member("t1", Bob), lateCarol } } });
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "messages.json"), new[] { JobProcess.Message("1", Alice, "<p>one</p>", "2024-01-02T10:01:00Z"), JobProcess.Message("2", Bob, "<p>two</p>", "2024-01-02T10:02:00Z") });
            string destination = DestinationTenant();

            var (exitCode, output) = Migrate(source, destination, new { DomainMapping, UserMapping = new { Items = new[] { new { SourceValue = "u2", DestinationValue = "d2" } } } });

            Assert.Equal(0, exitCode);
            Assert.Contains("Successful Member carol@contoso.com", output);
            JObject chat = DestinationChats(destination).Single();
            JToken carol = chat["members"].Single(member => (string)member["userId"] == "d3");
            Assert.Equal((string)Messages(destination, chat)[1]["createdDateTime"], (string)carol["visibleHistoryStartDateTime"]);
            // A member with full history keeps the zero start unchanged.
            Assert.Equal("0001-01-01T00:00:00Z", (string)chat["members"].Single(member => (string)member["userId"] == "d2")["visibleHistoryStartDateTime"]);
        }

        [Fact]
        public void LinksIntoAMembersOneDriveInMessagesAndTabsPointToTheMappedUser()
        {
            string source = SourceTenant(Bob);
            Chat(source, "19:group", "group", "Project", Alice, Bob);
            // A file under the second user's personal site, which maps to d2 through the user
            // mapping below.
            string bobFile = "https://contoso-my.sharepoint.com/personal/bob_contoso_com/Documents/Microsoft Teams Chat Files/launch-spec.docx";
            string attachmentId = "5e3f2a64-7f2b-4c8e-9a51-0d6c1b2e3f40";
            Dictionary<string, object> shared = JobProcess.Message("1", Bob, "<p>Spec</p><attachment id=\"" + attachmentId + "\"></attachment>", "2024-01-02T10:01:00Z");
            shared["attachments"] = new[] { new { id = attachmentId, contentType = "reference", contentUrl = bobFile, name = "launch-spec.docx" } };
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "messages.json"), new[] { shared });
            // The second tab points at a team-site page with a query; the expected destination URL
            // keeps the encoded a parameter and drops notebookSelfUrl.
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "tabs.json"), new object[] { new { id = "tab1", displayName = "Spec", teamsApp = new { id = "com.microsoft.teamspace.tab.web" }, configuration = new { contentUrl = bobFile, websiteUrl = bobFile } }, new { id = "tab2", displayName = "Notes", teamsApp = new { id = "0d820ecd-def2-4297-adad-78056cde7c78" }, configuration = new { contentUrl = "https://contoso.sharepoint.com/sites/eng/Notes.aspx?a=1%262&notebookSelfUrl=n" } } });
            string destination = DestinationTenant();
            JArray users = Read(Path.Combine(destination, "users.json"));
            // Only the first destination user is given a mySite; d2 has none, yet the assertions
            // expect its link under the same personal-site host with a path built from its
            // address.
            users[0]["mySite"] = "https://fabrikam-my.sharepoint.com/personal/alice_fabrikam_com";
            File.WriteAllText(Path.Combine(destination, "users.json"), users.ToString());

            var (exitCode, output) = Migrate(source, destination, new { DomainMapping, UserMapping = new { Items = new[] { new { SourceValue = "u2", DestinationValue = "d2" } } } });

            Assert.Equal(0, exitCode);
            string robertFile = "https://fabrikam-my.sharepoint.com/personal/robert_fabrikam_com/Documents/Microsoft Teams Chat Files/launch-spec.docx";
            JObject chat = DestinationChats(destination).Single();
            Assert.Equal(robertFile, (string)Messages(destination, chat)[0]["attachments"][0]["contentUrl"]);
            Assert.Equal(robertFile, (string)Read(Path.Combine(destination, "chats", (string)chat["id"], "tabs.json"))[0]["configuration"]["contentUrl"]);
            Assert.Equal("https://fabrikam.sharepoint.com/sites/eng/Notes.aspx?a=1%262", (string)Read(Path.Combine(destination, "chats", (string)chat["id"], "tabs.json"))[1]["configuration"]["contentUrl"]);
        }

        /// <summary>
        /// A message over 4 MiB goes as an HTML file into the chat user's OneDrive, which the
        /// destination tenant holds only when it has drives/&lt;user id&gt;/.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MessageOver4MiBIsLinkedAsAnHtmlFileInTheChatUsersOneDrive(bool hasOneDrive)
        {
            string source = SourceTenant(Carol);
            Chat(source, "19:group", "group", "Project", Alice, Carol);
            // Exactly 4 MiB of characters, 4 * 1024 * 1024 = 4,194,304, so the surrounding
            // paragraph tags push the body over the limit.
            string text = new string('x', 4 * 1024 * 1024);
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "messages.json"), new[] { JobProcess.Message("1", Alice, "<p>" + text + "</p>", "2024-01-02T10:01:00Z") });
            string destination = DestinationTenant();
            // d1 is the destination user the job runs as; whether its drives folder exists decides
            // the outcome.
            string drive = Path.Combine(destination, "drives", "d1");
            if (hasOneDrive)
            {
                Directory.CreateDirectory(drive);
            }

            var (exitCode, output) = Migrate(source, destination, new { DomainMapping });

            Assert.Equal(0, exitCode);
            if (hasOneDrive)
            {
                // The page is written under Archived Chat Files in that drive, and the posted body
                // must contain its file name followed by a quote and a >, the end of an href
                // value.
                string file = Directory.GetFiles(Path.Combine(drive, "Archived Chat Files"), "*.html").Single();
                Assert.Contains(text, File.ReadAllText(file));
                Assert.Contains(Path.GetFileName(file) + "\">", (string)Messages(destination, DestinationChats(destination).Single()).Single()["body"]["content"]);
            }
            else
            {
                Assert.Contains("Failed Message 1 The OneDrive of the chat user is not found.", output);
                // When the drive is absent, the job must not create the folder.
                Assert.False(Directory.Exists(drive));
            }
        }

        [Fact]
        public void ChatWhoseMessagesCannotBeReadFailsAndTheNextChatMigrates()
        {
            string source = SourceTenant(Bob);
            Chat(source, "19:broken", "group", "Broken", Alice, Bob);
            Chat(source, "19:group", "group", "Project", Alice, Bob);
            Directory.CreateDirectory(Path.Combine(source, "chats", "19:broken"));
            // Invalid JSON for the first chat's messages makes reading them fail.
            File.WriteAllText(Path.Combine(source, "chats", "19:broken", "messages.json"), "not json");
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "messages.json"), new[] { JobProcess.Message("1", Alice, "<p>one</p>", "2024-01-02T10:01:00Z") });
            string destination = DestinationTenant();

            var (exitCode, output) = Migrate(source, destination, new { DomainMapping, UserMapping = new { Items = new[] { new { SourceValue = "u2", DestinationValue = "d2" } } } });

            // The failure stays with that chat, so the exit code remains zero and the next chat
            // migrates.
            Assert.Equal(0, exitCode);
            Assert.Contains("Failed Chat Broken", output);
            Assert.Contains("Successful Message 1", output);
            Assert.Single(Messages(destination, DestinationChats(destination).Single(chat => (string)chat["topic"] == "Project")));
        }

        private static string SourceTenant(params string[][] others)
        {
            // The first user always comes first, matching the --source-user address that Migrate
            // passes.
            return JobProcess.Tenant(JobProcess.NewFolder(), "t1", "contoso.com", new[] { Alice }.Concat(others).ToArray());
        }

        private static string DestinationTenant()
        {
            return JobProcess.Tenant(JobProcess.NewFolder(), "t2", "fabrikam.com", DestinationAlice, DestinationBob, DestinationCarol);
        }

        private static void Chat(string tenant, string id, string chatType, string topic, params string[][] members)
        {
            string file = Path.Combine(tenant, "chats.json");
            JArray chats = Read(file);
            // Every chat added here gets the same fixed createdDateTime and members from tenant
            // t1.
            chats.Add(JObject.FromObject(new { id, chatType, topic, createdDateTime = "2024-01-01T09:00:00Z", members = members.Select(member => JobProcess.Member("t1", member)) }));
            JobProcess.WriteJson(file, chats);
        }

        private static (int ExitCode, string Output) Migrate(string source, string destination, object policy, string job = null)
        {
            // Each call writes its policy in a new folder; the job folder is new too unless a test
            // passes one to share between runs.
            string policyFile = Path.Combine(JobProcess.NewFolder(), "policy.json");
            JobProcess.WriteJson(policyFile, policy);
            job = job ?? JobProcess.NewFolder();
            // The --manager folder is placed inside the job folder.
            return JobProcess.Run("migrate", "--provider", "Teams", "--source", source, "--source-user", "alice@contoso.com", "--destination", destination,
                "--destination-user", "alice@fabrikam.com", "--job", job, "--manager", Path.Combine(job, "manager"), "--policy", policyFile);
        }

        private static List<JObject> DestinationChats(string destination)
        {
            return Read(Path.Combine(destination, "chats.json")).Cast<JObject>().ToList();
        }

        private static JArray Messages(string destination, JToken chat)
        {
            return Read(Path.Combine(destination, "chats", (string)chat["id"], "messages.json"));
        }

        private static JArray Read(string file)
        {
            // DateParseHandling.None keeps timestamps as the written strings, so checks such as
            // visibleHistoryStartDateTime compare exact text rather than reformatted DateTime
            // values.
            return JsonConvert.DeserializeObject<JArray>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }
    }
}
