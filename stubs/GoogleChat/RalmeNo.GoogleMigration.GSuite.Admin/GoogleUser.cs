// Stands in for RalmeNo.GoogleMigration.GSuite.Admin.GoogleUser: a Directory API user, or the sender of a Chat API message.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace RalmeNo.GoogleMigration.GSuite.Admin
{
    public class GoogleUser
    {
        public const string ResourcePrefix = "users/";

        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string PrimaryEmail { get; set; }

        public List<string> Emails { get; set; } = new List<string>();

        public bool IsBot { get; set; }

        public static GoogleUser FromDirectoryUser(JObject user)
        {
            string primaryEmail = (string)user["primaryEmail"];
            GoogleUser result = new GoogleUser
            {
                Id = ToUserId((string)user["id"]),
                PrimaryEmail = primaryEmail,
                DisplayName = (string)user["name"]?["fullName"] ?? JoinNames((string)user["name"]?["givenName"], (string)user["name"]?["familyName"]) ?? primaryEmail
            };
            IEnumerable<string> addresses = (user["emails"] as JArray)?.Select(email => (string)email["address"]) ?? Enumerable.Empty<string>();
            IEnumerable<string> aliases = (user["aliases"] as JArray)?.Select(alias => (string)alias) ?? Enumerable.Empty<string>();
            result.Emails = new[] { primaryEmail }.Concat(addresses).Concat(aliases).Where(address => !string.IsNullOrEmpty(address)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return result;
        }

        public static string ToUserId(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                return resourceName;
            }
            return resourceName.StartsWith(ResourcePrefix, StringComparison.OrdinalIgnoreCase) ? resourceName.Substring(ResourcePrefix.Length) : resourceName;
        }

        public bool Matches(string idOrEmail)
        {
            string value = ToUserId(idOrEmail);
            return string.Equals(Id, value, StringComparison.OrdinalIgnoreCase) || Emails.Any(email => string.Equals(email, value, StringComparison.OrdinalIgnoreCase));
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", DisplayName, PrimaryEmail ?? Id);
        }

        private static string JoinNames(string givenName, string familyName)
        {
            string name = string.Join(" ", new[] { givenName, familyName }.Where(part => !string.IsNullOrEmpty(part)));
            return name.Length == 0 ? null : name;
        }
    }
}
