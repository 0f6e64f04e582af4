/*
 * Runs the migrate command end to end through JobProcess.Run and checks its exit code, its output
 * text and the JSON and database files it writes. The end-to-end runs also unit-test the
 * SlackMarkdown, StyleRule, Block and MessageBase renderers those messages pass through. Each
 * end-to-end test starts in a fresh folder from JobProcess.NewFolder and builds the Slack export
 * with Export. It builds the destination tenant with JobProcess.Tenant from the shared Alice and
 * Bob arrays. Only then does it call Run. The incremental test calls Run twice with the same
 * argument array, so both runs share one job folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Data.Processor.Utility;
using Data.Processor.TeamChat.Slack;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Util.SlackOfflineAPI.Objects;
using File = System.IO.File;
using Xunit;

namespace TeamChat.Tests
{
    /// <summary>
    /// The Slack export → Teams chat job through the start, and the mrkdwn, block and message
    /// renderers its messages go through.
    /// </summary>
    public class SlackMigrationTests
    {
        /// <summary>
        /// Each array is a destination user's id, display name and mail. Dave Dunn is in the Slack
        /// export but has no array, so the tenant lacks him and his membership is reported as
        /// failed.
        /// </summary>
        private static readonly string[] Alice = { "a-1", "Alice Archer", "alice@contoso.com" };
        private static readonly string[] Bob = { "b-2", "Bob Baker", "bob@contoso.com" };

        [Fact]
        public void SlackJob_MovesDirectAndGroupMessagesWithThreadFileAndMembers_ThenRunsIncrementally()
        {
            string root = JobProcess.NewFolder();
            string export = Export(Path.Combine(root, "export"), true);
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tid-1", "contoso.com", Alice, Bob);
            // The migrated notes.md is later read from Archived Chat Files under this folder,
            // which is Alice's drive by her id a-1.
            Directory.CreateDirectory(Path.Combine(tenant, "drives", "a-1"));
            string policy = Path.Combine(root, "policy.json");
            JobProcess.WriteJson(policy, new { DomainMapping = new { Items = new[] { new { SourceValue = "example.com", DestinationValue = "contoso.com" } } } });
            // The arguments are kept in one array so that the second run reuses the same job
            // folder, which the incremental assertions at the end depend on.
            string[] args = { "migrate", "--provider", "Slack", "--source", export, "--source-user", "alice@example.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", Path.Combine(root, "job"), "--policy", policy };

            (int exitCode, string output) = JobProcess.Run(args);

            // Passing the output as the message shows the job's log whenever the exit code is not
            // 0.
            Assert.True(exitCode == 0, output);
            Assert.Contains("Failed Member Dave Dunn", output);
            JArray chats = JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats.json"));
            Assert.Equal(2, chats.Count);
            // Null ids are dropped before sorting, so each chat must list exactly a-1 and b-2
            // among its members that have a user id.
            Assert.All(chats, chat => Assert.Equal(new[] { "a-1", "b-2" }, chat["members"].Select(member => (string)member["userId"]).Where(id => id != null).OrderBy(id => id)));
            // The DM is picked by its topic, made of the two display names; the remaining chat is
            // taken as the group DM.
            string direct = (string)chats.Single(chat => ((string)chat["topic"]) == "Alice Archer, Bob Baker")["id"];
            JArray messages = JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats", direct, "messages.json"));
            // The export holds three DM messages but two are expected: the first content holds the
            // root's formatting, its mention and the reply text, and the second carries the file.
            Assert.Equal(2, messages.Count);
            string thread = (string)messages[0]["body"]["content"];
            Assert.Contains("<b>bold</b>", thread);
            // <@U002> is expected as an at tag with id 0 and Bob's display name, and the first
            // mention must point to Bob's destination id b-2.
            Assert.Contains("<at id=\"0\">Bob Baker</at>", thread);
            Assert.Contains("thread reply", thread);
            Assert.Equal("b-2", (string)messages[0]["mentions"][0]["mentioned"]["user"]["id"]);
            // The attachment's URL must end in Alice's OneDrive path, alice_contoso_com under
            // personal, followed by the Archived Chat Files folder.
            Assert.EndsWith("/personal/alice_contoso_com/Documents/Archived Chat Files/notes.md", (string)messages[1]["attachments"][0]["contentUrl"]);
            // "alice notes" is the content Export wrote to files/F200/notes.md, so the file's
            // bytes were copied from the export.
            Assert.Equal("alice notes", File.ReadAllText(Path.Combine(tenant, "drives", "a-1", "Archived Chat Files", "notes.md")));
            string group = (string)chats.Single(chat => (string)chat["id"] != direct)["id"];
            string groupMessages = File.ReadAllText(Path.Combine(tenant, "chats", group, "messages.json"));
            // Both the channel_join message and the message with an unknown subtype must be
            // present in the group chat.
            Assert.Contains("has joined the channel", groupMessages);
            Assert.Contains("future_subtype", groupMessages);

            (int secondExitCode, string secondOutput) = JobProcess.Run(args);

            Assert.True(secondExitCode == 0, secondOutput);
            // Every export timestamp starts with 17, so "SlackMessage 17" would match a log line
            // for any message handled again. Its absence, along with no ChatFile line and still
            // two DM messages, shows the second run repeats nothing.
            Assert.DoesNotContain("SlackMessage 17", secondOutput);
            Assert.DoesNotContain("ChatFile notes.md", secondOutput);
            Assert.Equal(2, JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats", direct, "messages.json")).Count);
        }

        [Fact]
        public void SlackJob_FailsOnExportWithoutConversationLists()
        {
            string root = JobProcess.NewFolder();
            // Without lists, dms.json and mpims.json are not written, while users.json and the day
            // files still are.
            string export = Export(Path.Combine(root, "export"), false);
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tid-1", "contoso.com", Alice, Bob);

            (int exitCode, string output) = JobProcess.Run("migrate", "--provider", "Slack", "--source", export, "--source-user", "alice@example.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", Path.Combine(root, "job"));

            Assert.Equal(1, exitCode);
            Assert.Contains("Failed", output);
            // The tenant's chats.json must still be an empty array, so no chat is created before
            // the failure.
            Assert.Equal("[]", File.ReadAllText(Path.Combine(tenant, "chats.json")).Trim());
        }

        /// <summary>
        /// Each case checks only a fragment. The case with bold around a link expects the anchor's
        /// start tag to be followed directly by &lt;b&gt;, which places the bold text inside the
        /// link.
        /// </summary>
        [Theory]
        [InlineData("*bold*", "<b>bold</b>")]
        [InlineData("_italic_", "<i>italic</i>")]
        [InlineData("~strike~", "<s>strike</s>")]
        [InlineData("a `x = 1` b", ">x = 1</span>")]
        [InlineData("```var x = 1;```", "var x = 1;</span></span></div>")]
        [InlineData("&gt; quoted", "<div style=\"border-left:")]
        [InlineData("<https://example.org|site>", "href=\"https://example.org\"")]
        [InlineData("*bold <https://example.org|site>*", "title=\"https://example.org\"><b>")]
        [InlineData(":smile:", "😄")]
        [InlineData("<!here>", ">here</span>")]
        [InlineData("<!channel>", ">channel</span>")]
        [InlineData("<#C1|general>", ">#C1</span>")]
        [InlineData("<!subteam^S1|@team>", ">S1 </span>")]
        public void SlackMarkdown_RendersEachMrkdwnForm(string text, string expected)
        {
            // A null argument is passed to Instance, and the rendered HTML is searched for the
            // expected fragment rather than compared whole.
            Assert.Contains(expected, SlackMarkdown.Instance(null).ToHtml(text));
        }

        [Fact]
        public void StyleRule_ParsesEachOfItsMatchesBackIntoStyledText()
        {
            StyleRule rule = new StyleRule();

            // Each match is parsed into a RichTextSectionElement, and all of their elements are
            // flattened into one list.
            List<Element> parts = rule.Matches("a _x *bb* y_z").Cast<Match>().SelectMany(match => ((RichTextSectionElement)rule.Parse(match)).Elements).ToList();

            // For "a _x *bb* y_z" the pieces are " _x ", "bb" and " y_", and only the middle one
            // is expected bold.
            Assert.Equal(new[] { " _x ", "bb", " y_" }, parts.Cast<PendingElement>().Select(part => part.Text));
            Assert.True(((PendingElement)parts[1]).Style.Bold);
        }

        [Theory]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_list','style':'bullet','elements':[{'type':'rich_text_section','elements':[{'type':'text','text':'one'}]}]}]}", "<ul")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_list','style':'ordered','elements':[{'type':'rich_text_section','elements':[{'type':'text','text':'one'}]}]}]}", "<ol")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_quote','elements':[{'type':'text','text':'said'}]}]}", "border-left")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_preformatted','elements':[{'type':'text','text':'code'}]}]}", "monospace")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_section','elements':[{'type':'text','text':'b','style':{'bold':true,'italic':true}}]}]}", "<i>")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_section','elements':[{'type':'link','url':'https://example.com','text':'ex'}]}]}", "href=\"https://example.com\"")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_section','elements':[{'type':'emoji','name':'tada'}]}]}", "🎉")]
        [InlineData("{'type':'rich_text','elements':[{'type':'rich_text_section','elements':[{'type':'broadcast','range':'here'}]}]}", "here")]
        [InlineData("{'type':'section','text':{'type':'mrkdwn','text':'*sec*'}}", "<b>sec</b>")]
        [InlineData("{'type':'header','text':{'type':'plain_text','text':'Title'}}", "Title")]
        [InlineData("{'type':'context','elements':[{'type':'mrkdwn','text':'_ctx_'}]}", "<i>ctx</i>")]
        [InlineData("{'type':'mystery_block','x':1}", "mystery_block")]
        public void Blocks_RenderTheirElements(string json, string expected)
        {
            // The JSON uses single quotes, which Json.NET accepts. A block of an unknown type must
            // still render its type name.
            Assert.Contains(expected, JsonConvert.DeserializeObject<Block>(json).ToHtml(null));
        }

        [Theory]
        [InlineData("{'type':'message','subtype':'bot_message','username':'deploy','bot_id':'B1','text':'*done*'}", "<b>done</b>")]
        [InlineData("{'type':'message','subtype':'bot_message','bot_id':'B1','text':'','blocks':[{'type':'section','text':{'type':'mrkdwn','text':'*built*'}}]}", "<b>built</b>")]
        [InlineData("{'type':'message','subtype':'channel_purpose','text':'set the purpose','purpose':'ship it'}", "purpose")]
        [InlineData("{'type':'message','subtype':'some_future_subtype','text':'mystery'}", "some_future_subtype")]
        public void Messages_RenderBySubtype(string json, string expected)
        {
            // A bot message with empty text is expected to render its blocks instead. An unknown
            // subtype is expected to show its subtype name.
            Assert.Contains(expected, JsonConvert.DeserializeObject<MessageBase>(json).ToHtml(null));
        }

        [Fact]
        public void SlackJob_WithMergedMessages_ReportsTheThreadReply()
        {
            string root = JobProcess.NewFolder();
            string export = Export(Path.Combine(root, "export"), true);
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tid-1", "contoso.com", Alice, Bob);
            Directory.CreateDirectory(Path.Combine(tenant, "drives", "a-1"));
            string policy = Path.Combine(root, "policy.json");
            // IsMergeMessages is set in the policy's Properties next to the same domain mapping.
            JobProcess.WriteJson(policy, new { DomainMapping = new { Items = new[] { new { SourceValue = "example.com", DestinationValue = "contoso.com" } } }, Properties = new { IsMergeMessages = true } });

            (int exitCode, string output) = JobProcess.Run("migrate", "--provider", "Slack", "--source", export, "--source-user", "alice@example.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", Path.Combine(root, "job"), "--policy", policy);

            Assert.True(exitCode == 0, output);
            // 1700000005.000200 is Bob's thread reply, which must be reported as its own
            // successful message.
            Assert.Contains("Successful SlackMessage 1700000005.000200", output);
            // There are six messages: three in the DM folder D100 and three in the group DM
            // folder.
            Assert.Contains("TotalMessagesCount=6 SuccessfulChatMessagesCount=6", output);
            // Single requires exactly one D100.db anywhere under the job's manager folder; the
            // reply's source timestamp must be among its message mappings.
            string mappings = Directory.GetFiles(Path.Combine(root, "job", "manager"), "D100.db", SearchOption.AllDirectories).Single();
            Assert.Contains(new DatabaseHelper(mappings, "", true).LoadAll<ChatMessageMappingEntity>(), mapping => mapping.SrcId == "1700000005.000200");
        }

        [Fact]
        public void SlackJob_KeepsAMessageWhoseFileHasNoDownloadUrl()
        {
            string root = JobProcess.NewFolder();
            string export = Export(Path.Combine(root, "export"), true);
            // This file has no url_private_download and no size, unlike F200 in Export.
            object file = new { id = "F300", created = 1700200000, name = "plan.pdf", title = "plan.pdf", filetype = "pdf", user = "U001", mode = "hosted", url_private = "https://files.slack.com/files-pri/T001-F300/plan.pdf", permalink = "https://example.slack.com/files/U002/F300/plan.pdf" };
            // The file is written as another day file in the DM folder D100, alongside the
            // messages Export wrote.
            JobProcess.WriteJson(Path.Combine(export, "D100", "2023-11-17.json"), new object[] { new { type = "message", user = "U001", client_msg_id = "c-5", ts = "1700200000.000100", text = "the plan", files = new[] { file } } });
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tid-1", "contoso.com", Alice, Bob);
            Directory.CreateDirectory(Path.Combine(tenant, "drives", "a-1"));
            string policy = Path.Combine(root, "policy.json");
            JobProcess.WriteJson(policy, new { DomainMapping = new { Items = new[] { new { SourceValue = "example.com", DestinationValue = "contoso.com" } } } });

            (int exitCode, string output) = JobProcess.Run("migrate", "--provider", "Slack", "--source", export, "--source-user", "alice@example.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", Path.Combine(root, "job"), "--policy", policy);

            Assert.True(exitCode == 0, output);
            Assert.Contains("Successful SlackMessage 1700200000.000100", output);
            // The message carrying the file still succeeds while the file alone fails.
            Assert.Contains("Failed ChatFile plan.pdf The file cannot be downloaded.", output);
        }

        /// <summary>
        /// A Slack export: Alice and Bob in a DM with a formatted thread, Alice's file with its
        /// bytes, and a group DM with Dave (whom the destination lacks), his join message and an
        /// unknown subtype. Without lists, dms.json and mpims.json are left out.
        /// </summary>
        private static string Export(string folder, bool withLists)
        {
            // Dave (U004) is a Slack user here, but the tenant has no matching user.
            JobProcess.WriteJson(Path.Combine(folder, "users.json"), new[] { SlackUser("U001", "alice", "Alice Archer"), SlackUser("U002", "bob", "Bob Baker"), SlackUser("U004", "dave", "Dave Dunn") });
            if (withLists)
            {
                // D100 is the DM between U001 and U002. The group DM G100 has all three users, and
                // its name is reused as its folder name below.
                JobProcess.WriteJson(Path.Combine(folder, "dms.json"), new[] { new { id = "D100", created = 1700000000, members = new[] { "U001", "U002" } } });
                JobProcess.WriteJson(Path.Combine(folder, "mpims.json"), new[] { new { id = "G100", name = "mpdm-alice--bob--dave-1", created = 1700000100, members = new[] { "U001", "U002", "U004" }, topic = new { value = "" } } });
            }
            // F200 is Alice's hosted file with a download URL; its bytes are written under
            // files/F200 at the end.
            object file = new { id = "F200", created = 1700000020, name = "notes.md", title = "notes.md", filetype = "markdown", user = "U001", mode = "hosted", size = 11, url_private = "https://files.slack.com/files-pri/T001-F200/notes.md", url_private_download = "https://files.slack.com/files-pri/T001-F200/download/notes.md?t=xoxe-1", permalink = "https://example.slack.com/files/U001/F200/notes.md" };
            // The first message is a thread root: its thread_ts equals its ts, and its replies
            // list Bob's message 1700000005.000200, which follows with the same thread_ts.
            JobProcess.WriteJson(Path.Combine(folder, "D100", "2023-11-14.json"), new object[]
            {
                new { type = "message", user = "U001", client_msg_id = "c-1", ts = "1700000001.000100", thread_ts = "1700000001.000100", reply_count = 1, replies = new[] { new { user = "U002", ts = "1700000005.000200" } }, text = "*bold* <@U002> :smile:" },
                new { type = "message", user = "U002", client_msg_id = "c-2", ts = "1700000005.000200", thread_ts = "1700000001.000100", text = "thread reply" },
                new { type = "message", user = "U001", client_msg_id = "c-3", ts = "1700000020.000400", text = "my notes", files = new[] { file } }
            });
            // The DM's day file lies in a folder named by its id D100, but the group DM's lies in
            // a folder named by its mpim name.
            JobProcess.WriteJson(Path.Combine(folder, "mpdm-alice--bob--dave-1", "2023-11-15.json"), new object[]
            {
                new { type = "message", subtype = "channel_join", user = "U004", ts = "1700090000.000100", text = "<@U004> has joined the channel" },
                new { type = "message", user = "U004", client_msg_id = "c-4", ts = "1700090010.000100", text = "hi <!channel>" },
                new { type = "message", subtype = "some_future_subtype", user = "U001", ts = "1700090020.000100", text = "mystery" }
            });
            Directory.CreateDirectory(Path.Combine(folder, "files", "F200"));
            File.WriteAllText(Path.Combine(folder, "files", "F200", "notes.md"), "alice notes");
            return folder;
        }

        private static object SlackUser(string id, string name, string realName)
        {
            return new { id, team_id = "T001", name, real_name = realName, profile = new Dictionary<string, string> { ["email"] = name + "@example.com", ["real_name"] = realName, ["real_name_normalized"] = realName, ["display_name"] = "", ["display_name_normalized"] = "" } };
        }
    }
}
