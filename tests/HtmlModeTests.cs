/*
 * Runs the job as a separate process in the HTML mode for Teams, Slack and Google Chat sources and
 * checks what lands in the destination tenant folder. Each provider test builds its own source
 * export and destination tenant under a fresh temp folder. It then hands the expected page name
 * and texts to RunTwice, which runs the same arguments twice. The first run must write one HTML
 * page, referenced by the single destination chat's tab, and post no messages. The second must
 * report the chat again without touching the page, chats.json or the tab, and a separate test
 * checks the counters printed when several chats go through the mode.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TeamChat.Tests
{
    /// <summary>
    /// The HTML mode (policy Properties "IsMigrateChatAsHtml"): each source chat's history goes as one HTML page into
    /// a tab of its destination chat, and a second run skips the unchanged page.
    /// </summary>
    public class HtmlModeTests
    {
        /// <summary>
        /// Each user array is [id, display name, mail], the positional shape that
        /// JobProcess.Tenant, Member and Message index into.
        /// </summary>
        private static readonly string[] Alice = { "u1", "Alice", "alice@contoso.com" };
        private static readonly string[] Bob = { "u2", "Bob", "bob@contoso.com" };

        [Fact]
        public void TeamsChatHistoryGoesIntoATabPage()
        {
            string root = JobProcess.NewFolder();
            string source = JobProcess.Tenant(Path.Combine(root, "source"), "t1", "contoso.com", Alice, Bob);
            // One group chat with both users as members; its topic matches the expected page name
            // Project.html passed to RunTwice below.
            JobProcess.WriteJson(Path.Combine(source, "chats.json"), new[] { new { id = "19:group", chatType = "group", topic = "Project", createdDateTime = "2024-01-01T09:00:00Z", members = new[] { JobProcess.Member("t1", Alice), JobProcess.Member("t1", Bob) } } });
            // The bodies are HTML, and the expected texts check that the inline bold tag reaches
            // the page as markup rather than escaped text.
            JobProcess.WriteJson(Path.Combine(source, "chats", "19:group", "messages.json"), new[] { JobProcess.Message("1", Alice, "<p>first <b>bold</b></p>", "2024-01-02T10:01:00Z"), JobProcess.Message("2", Bob, "<p>second</p>", "2024-01-02T10:02:00Z") });
            // Destination users keep the display names but sit under another domain, so the
            // policy's domain mapping is what pairs source and destination addresses.
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "t2", "fabrikam.com", new[] { "d1", "Alice", "alice@fabrikam.com" }, new[] { "d2", "Bob", "bob@fabrikam.com" });

            // The expected texts are in page order: a sender's bold name, then that sender's text,
            // for both messages; RunTwice asserts this exact order.
            RunTwice(root, tenant, new { DomainMapping = new { Items = new[] { new { SourceValue = "contoso.com", DestinationValue = "fabrikam.com" } } } },
                "Teams", source, "alice@contoso.com", "alice@fabrikam.com", "Project.html", "<b>Alice</b>", "first <b>bold</b>", "<b>Bob</b>", "second");
        }

        [Fact]
        public void SlackConversationHistoryGoesIntoATabPage()
        {
            string root = JobProcess.NewFolder();
            string export = Path.Combine(root, "export");
            // Slack export layout: users.json, dms.json listing direct-message conversations by
            // member ids, and one JSON file per day under the conversation id folder.
            JobProcess.WriteJson(Path.Combine(export, "users.json"), new[] { SlackUser("U001", "alice", "Alice Archer"), SlackUser("U002", "bob", "Bob Baker") });
            JobProcess.WriteJson(Path.Combine(export, "dms.json"), new[] { new { id = "D100", created = 1700000000, members = new[] { "U001", "U002" } } });
            // The first message opens a thread (its thread_ts equals its own ts and it lists one
            // reply) and the second is that reply; the test expects Slack's *bold* markup to end
            // up as a bold tag.
            JobProcess.WriteJson(Path.Combine(export, "D100", "2023-11-14.json"), new object[]
            {
                new { type = "message", user = "U001", client_msg_id = "c-1", ts = "1700000001.000100", thread_ts = "1700000001.000100", reply_count = 1, replies = new[] { new { user = "U002", ts = "1700000005.000200" } }, text = "*bold* start" },
                new { type = "message", user = "U002", client_msg_id = "c-2", ts = "1700000005.000200", thread_ts = "1700000001.000100", text = "thread reply" }
            });
            // The Slack users' mail is under the example domain built by SlackUser, while the
            // tenant users are under another, so the policy maps one domain to the other.
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tid-1", "contoso.com", new[] { "a-1", "Alice Archer", "alice@contoso.com" }, new[] { "b-2", "Bob Baker", "bob@contoso.com" });

            // The conversation has no topic, and the expected page name is the two members' real
            // names joined by a comma and space; the thread reply is expected after the opening
            // message.
            RunTwice(root, tenant, new { DomainMapping = new { Items = new[] { new { SourceValue = "example.com", DestinationValue = "contoso.com" } } } },
                "Slack", export, "alice@example.com", "alice@contoso.com", "Alice Archer, Bob Baker.html", "<b>Alice Archer</b>", "<b>bold</b>", "<b>Bob Baker</b>", "thread reply");
        }

        [Fact]
        public void GoogleChatSpaceHistoryGoesIntoATabPage()
        {
            string root = JobProcess.NewFolder();
            string google = Path.Combine(root, "google");
            // Google layout: a users.json wrapper object, a spaces.json list, and per-space
            // members.json and messages.json under the part of the space name after the slash.
            JobProcess.WriteJson(Path.Combine(google, "users.json"), new { users = new[] { new { id = "111", primaryEmail = "alice@contoso.com", name = new { fullName = "Alice Smith" } }, new { id = "222", primaryEmail = "bob@contoso.com", name = new { fullName = "Bob Jones" } } } });
            JobProcess.WriteJson(Path.Combine(google, "spaces.json"), new { spaces = new[] { new { name = "spaces/AAA", spaceType = "SPACE", displayName = "Project Falcon" } } });
            JobProcess.WriteJson(Path.Combine(google, "spaces", "AAA", "members.json"), new { memberships = new[] { "111", "222" }.Select(id => new { name = "spaces/AAA/members/" + id, state = "JOINED", member = new { name = "users/" + id, type = "HUMAN" } }) });
            // The second message quotes the first by its resource name; the expected texts require
            // a quote block to appear before that message's text.
            JobProcess.WriteJson(Path.Combine(google, "spaces", "AAA", "messages.json"), new
            {
                messages = new object[]
                {
                    new { name = "spaces/AAA/messages/m1", sender = new { name = "users/111", type = "HUMAN" }, createTime = "2024-01-05T09:00:00Z", text = "Hi *bold*", formattedText = "Hi *bold*" },
                    new { name = "spaces/AAA/messages/m2", sender = new { name = "users/222", type = "HUMAN" }, createTime = "2024-01-06T09:00:00Z", text = "quoting", quotedMessageMetadata = new { name = "spaces/AAA/messages/m1" } }
                }
            });
            // Source and destination users share one domain here, so the policy is empty and the
            // same address is passed for both users.
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tenant-1", "contoso.com", new[] { "d-alice", "Alice Smith", "alice@contoso.com" }, new[] { "d-bob", "Bob Jones", "bob@contoso.com" });

            RunTwice(root, tenant, new { }, "GoogleChat", google, "alice@contoso.com", "alice@contoso.com", "Project Falcon.html", "<b>Alice Smith</b>", "<b>bold</b>", "<div class=\"quote\">", "quoting");
        }

        [Fact]
        public void EachChatCountsOnceWithItsTabAndPage()
        {
            string root = JobProcess.NewFolder();
            string source = JobProcess.Tenant(Path.Combine(root, "source"), "t1", "contoso.com", Alice, Bob);
            string[] ids = { "19:a", "19:b", "19:c" };
            // Three group chats with distinct topics, each given one message below, so the job
            // must count three chats, three messages and three tabs.
            JobProcess.WriteJson(Path.Combine(source, "chats.json"), ids.Select(id => new { id, chatType = "group", topic = "Project " + id, createdDateTime = "2024-01-01T09:00:00Z", members = new[] { JobProcess.Member("t1", Alice), JobProcess.Member("t1", Bob) } }));
            ids.ToList().ForEach(id => JobProcess.WriteJson(Path.Combine(source, "chats", id, "messages.json"), new[] { JobProcess.Message("1", Alice, "<p>hello</p>", "2024-01-02T10:01:00Z") }));
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "t2", "contoso.com", Alice, Bob);

            (int exitCode, string output) = JobProcess.Run(HtmlJob(root, tenant, new { }, "Teams", source, "alice@contoso.com", "alice@contoso.com"));

            Assert.True(exitCode == 0, output);
            // Each counter is matched with a trailing space so that, for example,
            // TotalChatsCount=30 would not satisfy the check for 3.
            Assert.Contains("TotalChatsCount=3 ", output);
            Assert.Contains("TotalMessagesCount=3 ", output);
            Assert.Contains("TeamTabCount=3 ", output);
        }

        /// <summary>
        /// Runs the job twice in the HTML mode: the first run writes the page the destination chat's tab shows, with the
        /// expected texts in order; the second leaves the unchanged page and the chat as they were.
        /// </summary>
        private static void RunTwice(string root, string tenant, object policy, string provider, string source, string sourceUser, string destinationUser, string pageName, params string[] expected)
        {
            // Arguments are built once and reused, so both runs share the same job folder and
            // policy file.
            string[] args = HtmlJob(root, tenant, policy, provider, source, sourceUser, destinationUser);

            (int exitCode, string output) = JobProcess.Run(args);

            Assert.True(exitCode == 0, output);
            // The first run's output must name the written page under the MessageHtml type.
            Assert.Contains("Successful MessageHtml " + pageName, output);
            // The raw text of the destination chats.json is kept to compare with the text after
            // the second run.
            string chats = File.ReadAllText(Path.Combine(tenant, "chats.json"));
            // Single() requires the first run to have created exactly one destination chat.
            JToken chat = JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats.json")).Single();
            // In this mode no messages.json is written for the destination chat; the history
            // exists only in the page.
            Assert.False(File.Exists(Path.Combine(tenant, "chats", (string)chat["id"], "messages.json")));
            // The chat must have exactly one tab; its contentUrl is a file URI, and its LocalPath
            // is the page file on disk.
            JToken tab = JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats", (string)chat["id"], "tabs.json")).Single();
            string page = new Uri((string)tab["configuration"]["contentUrl"]).LocalPath;
            Assert.Equal(pageName, Path.GetFileName(page));
            string html = File.ReadAllText(page);
            // IndexOf with ordinal comparison gives each text's first position, and -1 means
            // missing; comparing the positions with their sorted copy checks order, so [10, 40,
            // 55, 90] passes while [10, 90, 55] fails.
            int[] positions = expected.Select(text => html.IndexOf(text, StringComparison.Ordinal)).ToArray();
            Assert.DoesNotContain(-1, positions);
            Assert.Equal(positions.OrderBy(position => position), positions);

            (int secondExitCode, string secondOutput) = JobProcess.Run(args);

            // Second run with identical arguments and an unchanged source.
            Assert.True(secondExitCode == 0, secondOutput);
            // The second run reports the chat under HtmlChat and must not name the page again
            // under MessageHtml.
            Assert.Contains("Successful HtmlChat", secondOutput);
            Assert.DoesNotContain("MessageHtml " + pageName, secondOutput);
            // Page text, chats.json text and the tab id must all match the first run, so no page
            // is rewritten and no new chat or tab is created.
            Assert.Equal(html, File.ReadAllText(page));
            Assert.Equal(chats, File.ReadAllText(Path.Combine(tenant, "chats.json")));
            Assert.Equal((string)tab["id"], (string)JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats", (string)chat["id"], "tabs.json")).Single()["id"]);
        }

        /// <summary>
        /// The start's arguments of a migrate job in the HTML mode, with the policy written beside the job.
        /// </summary>
        private static string[] HtmlJob(string root, string tenant, object policy, string provider, string source, string sourceUser, string destinationUser)
        {
            // The policy always goes to root/policy.json, overwritten on each call with the same
            // root.
            string policyFile = Path.Combine(root, "policy.json");
            JObject policyJson = JObject.FromObject(policy);
            // Any Properties object in the given policy is replaced, not merged, by one holding
            // only the HTML flag.
            policyJson["Properties"] = new JObject { ["IsMigrateChatAsHtml"] = true };
            JobProcess.WriteJson(policyFile, policyJson);
            // The job folder is root/job on every call with the same root, which is how RunTwice's
            // second run gets the same job folder as its first.
            return new[] { "migrate", "--provider", provider, "--source", source, "--source-user", sourceUser, "--destination", tenant, "--destination-user", destinationUser, "--job", Path.Combine(root, "job"), "--policy", policyFile };
        }

        /// <summary>
        /// Builds a Slack user whose email is the handle plus the example domain, so handle "alice"
        /// becomes an address under that domain; the display names are empty, leaving real_name as
        /// the only name given.
        /// </summary>
        private static object SlackUser(string id, string name, string realName)
        {
            return new { id, team_id = "T001", name, real_name = realName, profile = new { email = name + "@example.com", real_name = realName, real_name_normalized = realName, display_name = "", display_name_normalized = "" } };
        }
    }
}
