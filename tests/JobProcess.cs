/*
 * Helpers shared by the test classes: Run starts the built job DLL with the dotnet host and
 * returns its exit code and captured output. The other methods write the JSON folders that make up
 * a Teams tenant or a source export. Tests take a unique folder from NewFolder, fill it with
 * WriteJson and Tenant, and read the job's results back with ReadJson.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace TeamChat.Tests
{
    /// <summary>
    /// Runs example/TeamChatJob in its own process, as the job engine would, and builds the
    /// folders a job reads.
    /// </summary>
    public static class JobProcess
    {
        public static (int ExitCode, string Output) Run(params string[] args)
        {
            // Both streams are redirected so tests can assert on everything the job prints.
            ProcessStartInfo startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            // The job DLL is expected in the test assembly's own output directory.
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "TeamChatJob.dll"));
            // ArgumentList passes each entry as one argument, so paths with spaces stay intact
            // without manual quoting.
            args.ToList().ForEach(startInfo.ArgumentList.Add);
            using (Process process = Process.Start(startInfo))
            {
                // Stderr is drained asynchronously while stdout is read synchronously; reading
                // both synchronously in turn could block if the job filled the stderr pipe while
                // the test waited on stdout.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Output is all of stdout followed by all of stderr, not interleaved in time
                // order.
                return (process.ExitCode, output + error.Result);
            }
        }

        public static string NewFolder()
        {
            // A dash-free GUID under a shared teamchat-tests temp folder keeps each test's data
            // apart; nothing here deletes these folders.
            string folder = Path.Combine(Path.GetTempPath(), "teamchat-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void WriteJson(string path, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static T ReadJson<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }

        /// <summary>
        /// A Teams tenant folder: tenant.json and users.json (each user as [id, display name, upn]).
        /// </summary>
        public static string Tenant(string root, string tenantId, string domain, params string[][] users)
        {
            WriteJson(Path.Combine(root, "tenant.json"), new { id = tenantId, domain });
            // mail and userPrincipalName both take the third array element.
            WriteJson(Path.Combine(root, "users.json"), users.Select(user => new { id = user[0], displayName = user[1], mail = user[2], userPrincipalName = user[2] }));
            // chats.json is written as an empty array only when absent, so calling Tenant again on
            // a folder that already has chats keeps them.
            if (!File.Exists(Path.Combine(root, "chats.json")))
            {
                WriteJson(Path.Combine(root, "chats.json"), new object[0]);
            }
            return root;
        }

        /// <summary>
        /// Shapes a conversation member whose id is "m-" plus the user id;
        /// visibleHistoryStartDateTime is the zero timestamp, which tests overwrite to give a
        /// member partial history.
        /// </summary>
        public static Dictionary<string, object> Member(string tenantId, string[] user)
        {
            return new Dictionary<string, object>
            {
                ["@odata.type"] = "#microsoft.graph.aadUserConversationMember",
                ["id"] = "m-" + user[0],
                ["userId"] = user[0],
                ["displayName"] = user[1],
                ["email"] = user[2],
                ["tenantId"] = tenantId,
                ["roles"] = new[] { "owner" },
                ["visibleHistoryStartDateTime"] = "0001-01-01T00:00:00Z"
            };
        }

        /// <summary>
        /// Shapes a chat message with an HTML body and empty attachments and mentions;
        /// lastModifiedDateTime is set equal to createdDateTime.
        /// </summary>
        public static Dictionary<string, object> Message(string id, string[] from, string html, string createdDateTime)
        {
            return new Dictionary<string, object>
            {
                ["id"] = id,
                ["messageType"] = "message",
                ["createdDateTime"] = createdDateTime,
                ["lastModifiedDateTime"] = createdDateTime,
                ["from"] = new { user = new { id = from[0], displayName = from[1], userIdentityType = "aadUser" } },
                ["body"] = new { contentType = "html", content = html },
                ["attachments"] = new object[0],
                ["mentions"] = new object[0]
            };
        }
    }
}
