/*
 * Parses the command line into a verb and case-insensitive option pairs, then hands the work to
 * JobRunner. The analyze verb reads one tenant folder. The migrate verb builds MigrateOptions from
 * six required values and two optional ones. Both verbs report on standard output, while usage
 * text and error messages go to standard error. Exit code 2 means the arguments fit neither form,
 * 1 means an exception escaped, and otherwise the runner's own return value is used.
 */
using System;
using System.Collections.Generic;

namespace TeamChatJob
{
    /// <summary>
    /// The start: does the job engine's part for the chat-migration plug-in.
    /// migrate --provider Teams|Slack|GoogleChat --source DIR --source-user ID_OR_EMAIL --destination TENANT_DIR
    ///         --destination-user ID_OR_EMAIL --job DIR [--manager DIR] [--policy FILE]
    /// analyze --source TENANT_DIR
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                return Run(args);
            }
            catch (Exception exception)
            {
                // An AggregateException is unwrapped to its innermost exception, so the printed
                // message names the underlying failure rather than the wrapper.
                Console.Error.WriteLine(((exception as AggregateException)?.GetBaseException() ?? exception).Message);
                return 1;
            }
        }

        private static int Run(string[] args)
        {
            if (args.Length == 0)
            {
                return Usage();
            }

            Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Tokens after the verb are read as name-value pairs. Leading dashes are stripped, a
            // later repeat overwrites an earlier one, and a last name with no value is dropped, so
            // "migrate --job J --policy" keeps only job.
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimStart('-')] = args[i + 1];
            }

            // An analyze call without --source falls through and, since it is not migrate, ends in
            // Usage.
            if (string.Equals(args[0], "analyze", StringComparison.OrdinalIgnoreCase) && options.ContainsKey("source"))
            {
                return JobRunner.Analyze(options["source"], Console.Out);
            }

            string[] required = { "provider", "source", "source-user", "destination", "destination-user", "job" };
            if (!string.Equals(args[0], "migrate", StringComparison.OrdinalIgnoreCase) || Array.Exists(required, name => !options.ContainsKey(name)))
            {
                return Usage();
            }

            MigrateOptions migrateOptions = new MigrateOptions
            {
                Provider = options["provider"],
                Source = options["source"],
                SourceUser = options["source-user"],
                Destination = options["destination"],
                DestinationUser = options["destination-user"],
                JobFolder = options["job"],
                ManagerFolder = options.GetValueOrDefault("manager"),
                PolicyFile = options.GetValueOrDefault("policy")
            };
            return new JobRunner(Console.Out).Migrate(migrateOptions);
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: TeamChatJob migrate --provider Teams|Slack|GoogleChat --source DIR --source-user ID_OR_EMAIL --destination TENANT_DIR --destination-user ID_OR_EMAIL --job DIR [--manager DIR] [--policy FILE]");
            Console.Error.WriteLine("       TeamChatJob analyze --source TENANT_DIR");
            return 2;
        }
    }
}
