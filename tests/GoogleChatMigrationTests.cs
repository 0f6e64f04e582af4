/*
 * Runs the migrate command with the GoogleChat provider through JobProcess.Run against a chat
 * export written as JSON files and a destination tenant folder. It then reads the tenant's
 * chats.json and each chat's messages.json to check the chats, members, posts and files that were
 * created. GoogleChatFolder writes the shared export, and Messages reads one chat's posts. The
 * incremental test runs the same arguments twice with the same job folder, so the second run must
 * leave every count unchanged. The GoogleMarkdown tests call the converter directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data.Processor.TeamChat.GoogleChat;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TeamChat.Tests
{
    public class GoogleChatMigrationTests
    {
        /// <summary>
        /// Holds the destination user id, the display name and the address; members and drive
        /// folders are matched by the id.
        /// </summary>
        private static readonly string[] Alice = { "d-alice", "Alice Smith", "alice@contoso.com" };

        private static readonly string[] Bob = { "d-bob", "Bob Jones", "bob@contoso.com" };

        [Fact]
        public void MigratesSpaceAndDirectMessageAndRunsAgainIncrementally()
        {
            string root = JobProcess.NewFolder();
            string source = GoogleChatFolder(Path.Combine(root, "google"));
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tenant-1", "contoso.com", Alice, Bob);
            // Only the chat user's drive folder exists, and uploaded files land there.
            Directory.CreateDirectory(Path.Combine(tenant, "drives", "d-alice"));
            string[] args = { "migrate", "--provider", "GoogleChat", "--source", source, "--source-user", "alice@contoso.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", Path.Combine(root, "job") };

            (int exitCode, string output) = JobProcess.Run(args);

            Assert.Equal(0, exitCode);
            Assert.Contains("Successful ChatUser alice@contoso.com", output);
            Assert.Contains("Successful Chat Project Falcon", output);
            // The group membership is skipped, and the DM partner fails because the tenant has no
            // such user.
            Assert.Contains("Skipped Member groups/eng", output);
            Assert.Contains("Failed Member carol@contoso.com", output);
            Assert.Contains("Successful ChatFile notes.txt", output);
            // "notes bytes" is 11 characters; the trailing space keeps this from also matching a
            // larger size such as 110.
            Assert.Contains("DataSize=11 ", output);
            JArray chats = JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats.json"));
            Assert.Equal(2, chats.Count);
            JToken space = chats.Single(chat => (string)chat["topic"] == "Project Falcon");
            Assert.Contains(space["members"], member => (string)member["userId"] == "d-bob");
            // The DM keeps only the chat user, since its other member could not be mapped.
            Assert.DoesNotContain(chats.Single(chat => chat != space)["members"], member => (string)member["userId"] != "d-alice");
            List<JToken> posts = Messages(tenant, space).ToList();
            Assert.Equal(3, posts.Count);
            string first = (string)posts[0]["body"]["content"];
            // The first post gets the sender's name in bold, the markdown converted and the
            // mention rewritten as an at-tag with index 0, which resolves to the destination user.
            Assert.Contains("<b>Alice Smith</b>", first);
            Assert.Contains("<b>bold</b>", first);
            Assert.Contains("<at id=\"0\">Bob Jones</at>", first);
            Assert.Equal("d-bob", (string)posts[0]["mentions"][0]["mentioned"]["user"]["id"]);
            // m2 replies in m1's thread and m3 quotes m1, so both later posts must carry a
            // messageReference to the first post plus a matching attachment tag in the body.
            Assert.All(posts.Skip(1), post => Assert.Contains(post["attachments"], attachment => (string)attachment["contentType"] == "messageReference" && (string)attachment["id"] == (string)posts[0]["id"]));
            Assert.All(posts.Skip(1), post => Assert.Contains("<attachment id=\"" + (string)posts[0]["id"] + "\"></attachment>", (string)post["body"]["content"]));
            JToken file = posts[1]["attachments"].Single(attachment => (string)attachment["contentType"] == "reference");
            // The stored name adds the attachment id in parentheses before the extension:
            // notes.txt becomes notes(att1).txt.
            Assert.EndsWith("/Archived Chat Files/notes(att1).txt", (string)file["contentUrl"]);
            Assert.Contains("<attachment id=\"" + (string)file["id"] + "\"></attachment>", (string)posts[1]["body"]["content"]);
            // The card header's title is rendered into the third post's body.
            Assert.Contains("Build", (string)posts[2]["body"]["content"]);
            Assert.Equal("notes bytes", File.ReadAllText(Path.Combine(tenant, "drives", "d-alice", "Archived Chat Files", "notes(att1).txt")));
            Assert.Equal(2, Messages(tenant, chats.Single(chat => chat != space)).Count());

            (int secondExitCode, string secondOutput) = JobProcess.Run(args);

            Assert.Equal(0, secondExitCode);
            // On the second run nothing is posted or uploaded again, and the space still has 3
            // posts.
            Assert.DoesNotContain("Successful Message", secondOutput);
            Assert.DoesNotContain("ChatFile notes.txt", secondOutput);
            // Member lines are still reported on the second run, with the second user's membership
            // expected to succeed.
            Assert.Contains("Successful Member bob@contoso.com", secondOutput);
            Assert.Equal(2, JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats.json")).Count);
            Assert.Equal(3, Messages(tenant, space).Count());
        }

        [Theory]
        [InlineData("*bold*", "<b>bold</b>")]
        [InlineData("_italic_", "<i>italic</i>")]
        [InlineData("~strike~", "<s>strike</s>")]
        [InlineData("`code`", "font-family: Monaco,Menlo,Consolas,Courier New,monospace!important;font-size: 12px;line-height: 1.50001;font-variant-ligatures: none;word-break: normal;border-radius: 3px;\">code</span>")]
        [InlineData("```x = *1*```", "border-radius: 3px;font-family: Monaco")]
        [InlineData("* one\n* two", "<ul style=\"padding-left: 20px;margin-bottom: 0px;\"><li>")]
        [InlineData("<https://example.com/a|Example>", "href=\"https://example.com/a\"")]
        public void GoogleMarkdownTurnsEachFormIntoHtml(string text, string expected)
        {
            string html = GoogleMarkdown.Instance().ToHtml(text);

            Assert.Contains(expected, html);
            // The raw markup must not survive in the HTML.
            Assert.DoesNotContain(text, html);
        }

        [Fact]
        public void GoogleMarkdownKeepsCodeBlockTextAndEmptyText()
        {
            // Asterisks inside a code block are kept as text and not turned into bold.
            Assert.Contains("x = *1*", GoogleMarkdown.Instance().ToHtml("```x = *1*```"));
            // Null passes through as null, and an empty string stays empty.
            Assert.Null(GoogleMarkdown.Instance().ToHtml(null));
            Assert.Equal(string.Empty, GoogleMarkdown.Instance().ToHtml(string.Empty));
        }

        [Fact]
        public void AttachmentsLinkToTheirSendersMappedOneDriveAndOnlyTheChatUsersOwnAreUploaded()
        {
            string root = JobProcess.NewFolder();
            string source = GoogleChatFolder(Path.Combine(root, "google"));
            // The migration runs as the second user. The policy maps both source addresses to the
            // destination ones, and only that user's drive folder exists.
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tenant-2", "fabrikam.com", new[] { "d-alicia", "Alicia Smith", "alicia@fabrikam.com" }, new[] { "d-robert", "Robert Jones", "robert@fabrikam.com" });
            Directory.CreateDirectory(Path.Combine(tenant, "drives", "d-robert"));
            string policy = Path.Combine(root, "policy.json");
            JobProcess.WriteJson(policy, new { UserMapping = new { Items = new[] { new { SourceValue = "alice@contoso.com", DestinationValue = "alicia@fabrikam.com" }, new { SourceValue = "bob@contoso.com", DestinationValue = "robert@fabrikam.com" } } } });

            (int exitCode, string output) = JobProcess.Run("migrate", "--provider", "GoogleChat", "--source", source, "--source-user", "bob@contoso.com", "--destination", tenant, "--destination-user", "robert@fabrikam.com", "--job", Path.Combine(root, "job"), "--policy", policy);

            Assert.True(exitCode == 0, output);
            // The file sent by the other user is linked but not uploaded.
            Assert.DoesNotContain("ChatFile notes.txt", output);
            // Only the space is migrated, because the second user is not a member of the DM.
            List<JToken> posts = Messages(tenant, JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats.json")).Single()).ToList();
            string FileLink(JToken post) => (string)post["attachments"].Single(attachment => (string)attachment["contentType"] == "reference")["contentUrl"];
            // Each link points into the sender's mapped personal site; the address becomes the
            // site segment with @ and dots turned into underscores.
            Assert.EndsWith("/personal/alicia_fabrikam_com/Documents/Archived Chat Files/notes(att1).txt", FileLink(posts[1]));
            Assert.EndsWith("/personal/robert_fabrikam_com/Documents/Archived Chat Files/plan(att2).pdf", FileLink(posts[2]));
            Assert.Equal("plan bytes", File.ReadAllText(Path.Combine(tenant, "drives", "d-robert", "Archived Chat Files", "plan(att2).pdf")));
        }

        [Fact]
        public void MessageOver4MiBIsLinkedAsAnHtmlFileInTheChatUsersOneDrive()
        {
            string root = JobProcess.NewFolder();
            string source = Path.Combine(root, "google");
            JobProcess.WriteJson(Path.Combine(source, "users.json"), new { users = new[] { GoogleUser("111", "alice@contoso.com", "Alice Smith") } });
            JobProcess.WriteJson(Path.Combine(source, "spaces.json"), new { spaces = new[] { new { name = "spaces/AAA", spaceType = "SPACE", displayName = "Project Falcon" } } });
            JobProcess.WriteJson(Path.Combine(source, "spaces", "AAA", "members.json"), new { memberships = new[] { Membership("111") } });
            // The text alone is 4·1024·1024 characters, reaching the size named in the test.
            string text = new string('x', 4 * 1024 * 1024);
            JobProcess.WriteJson(Path.Combine(source, "spaces", "AAA", "messages.json"), new { messages = new[] { new { name = "spaces/AAA/messages/m1", sender = new { name = "users/111", type = "HUMAN" }, createTime = "2024-01-05T09:00:00Z", text } } });
            string tenant = JobProcess.Tenant(Path.Combine(root, "tenant"), "tenant-1", "contoso.com", Alice);
            string drive = Path.Combine(tenant, "drives", "d-alice");
            Directory.CreateDirectory(drive);

            (int exitCode, string output) = JobProcess.Run("migrate", "--provider", "GoogleChat", "--source", source, "--source-user", "alice@contoso.com", "--destination", tenant, "--destination-user", "alice@contoso.com", "--job", Path.Combine(root, "job"));

            Assert.Equal(0, exitCode);
            string file = Directory.GetFiles(Path.Combine(drive, "Archived Chat Files"), "*.html").Single();
            Assert.Contains(text, File.ReadAllText(file));
            // The post's body links to the saved .html file by name instead of carrying the text.
            Assert.Contains(Path.GetFileName(file) + "\">", (string)Messages(tenant, JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats.json")).Single()).Single()["body"]["content"]);
        }

        private static IEnumerable<JToken> Messages(string tenant, JToken chat)
        {
            // Each chat's posts are read from chats/<chat id>/messages.json under the tenant.
            return JobProcess.ReadJson<JArray>(Path.Combine(tenant, "chats", (string)chat["id"], "messages.json"));
        }

        /// <summary>
        /// A Google Chat folder: a space (formatting, a mention, a thread reply with an uploaded
        /// file of Alice's, a quote with a card and a file of Bob's, a group member) and a direct
        /// message with Carol, whom the destination lacks.
        /// </summary>
        private static string GoogleChatFolder(string root)
        {
            JobProcess.WriteJson(Path.Combine(root, "users.json"), new { users = new[] { GoogleUser("111", "alice@contoso.com", "Alice Smith"), GoogleUser("222", "bob@contoso.com", "Bob Jones"), GoogleUser("333", "carol@contoso.com", "Carol King") } });
            JobProcess.WriteJson(Path.Combine(root, "spaces.json"), new { spaces = new object[] { new { name = "spaces/AAA", spaceType = "SPACE", displayName = "Project Falcon" }, new { name = "spaces/DM1", spaceType = "DIRECT_MESSAGE" } } });
            JobProcess.WriteJson(Path.Combine(root, "spaces", "AAA", "members.json"), new { memberships = new object[] { Membership("111"), Membership("222"), new { name = "spaces/AAA/members/grp", state = "JOINED", groupMember = new { name = "groups/eng" } } } });
            JobProcess.WriteJson(Path.Combine(root, "spaces", "DM1", "members.json"), new { memberships = new[] { Membership("111"), Membership("333") } });
            JobProcess.WriteJson(Path.Combine(root, "spaces", "AAA", "messages.json"), new
            {
                messages = new object[]
                {
                    new
                    {
                        // The annotation's startIndex 3 and length 10 cover "@Bob Jones" in the
                        // text, because "Hi " takes 3 characters.
                        name = "spaces/AAA/messages/m1", sender = new { name = "users/111", type = "HUMAN" }, createTime = "2024-01-05T09:00:00Z", thread = new { name = "spaces/AAA/threads/t1" },
                        text = "Hi @Bob Jones *bold*", formattedText = "Hi <users/222> *bold*",
                        annotations = new[] { new { type = "USER_MENTION", startIndex = 3, length = 10, userMention = new { user = new { name = "users/222", type = "HUMAN" }, type = "MENTION" } } }
                    },
                    new
                    {
                        name = "spaces/AAA/messages/m2", sender = new { name = "users/111", type = "HUMAN" }, createTime = "2024-01-05T09:05:00Z", thread = new { name = "spaces/AAA/threads/t1" }, threadReply = true,
                        text = "notes", attachment = new[] { new { name = "spaces/AAA/messages/m2/attachments/att1", contentName = "notes.txt", contentType = "text/plain", attachmentDataRef = new { resourceName = "res-att1" }, source = "UPLOADED_CONTENT" } }
                    },
                    new
                    {
                        name = "spaces/AAA/messages/m3", sender = new { name = "users/222", type = "HUMAN" }, createTime = "2024-01-06T09:00:00Z", thread = new { name = "spaces/AAA/threads/t3" },
                        text = "quoting", quotedMessageMetadata = new { name = "spaces/AAA/messages/m1" }, cardsV2 = new[] { new { cardId = "c1", card = new { header = new { title = "Build", subtitle = "passed" } } } },
                        attachment = new[] { new { name = "spaces/AAA/messages/m3/attachments/att2", contentName = "plan.pdf", contentType = "application/pdf", attachmentDataRef = new { resourceName = "res-att2" }, source = "UPLOADED_CONTENT" } }
                    }
                }
            });
            JobProcess.WriteJson(Path.Combine(root, "spaces", "DM1", "messages.json"), new
            {
                messages = new[]
                {
                    new { name = "spaces/DM1/messages/d1", sender = new { name = "users/333", type = "HUMAN" }, createTime = "2024-01-03T09:00:00Z", text = "hey Alice" },
                    new { name = "spaces/DM1/messages/d2", sender = new { name = "users/111", type = "HUMAN" }, createTime = "2024-01-03T09:01:00Z", text = "hi Carol" }
                }
            });
            // The attachment bytes are keyed by the attachmentDataRef resource name.
            Directory.CreateDirectory(Path.Combine(root, "attachments"));
            File.WriteAllText(Path.Combine(root, "attachments", "res-att1"), "notes bytes");
            File.WriteAllText(Path.Combine(root, "attachments", "res-att2"), "plan bytes");
            return root;
        }

        private static object GoogleUser(string id, string email, string fullName)
        {
            return new { id, primaryEmail = email, name = new { fullName } };
        }

        private static object Membership(string userId)
        {
            // The member's "users/<id>" name is what senders and mentions refer to.
            return new { name = "spaces/x/members/" + userId, state = "JOINED", member = new { name = "users/" + userId, type = "HUMAN" } };
        }
    }
}
