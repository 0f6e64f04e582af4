/*
 * Runs a chat migration job around the plug-in: Analyze prints per-level counts of a Teams tenant
 * folder, and Migrate sets the plug-in's static caches, report database and services from
 * MigrateOptions, then drives every plugin through its hooks. Migrate must run first on an
 * instance, as it sets builder, plugins and operateParams, from which every context and service is
 * built. Control goes: validate source, then destination, write the chat user, then per chat
 * AfterRead, lock, write the chat, then its children batch by batch, held members and pins last.
 * Finish prints the job summary and returns 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Data.Processor;
using Data.Processor.Message;
using Data.Processor.Plugin;
using Data.Processor.TeamChat;
using Data.Processor.TeamChat.Report;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Adonis.Migration.Contract.Object.TeamChat;
using RalmeNo.Common;
using RalmeNo.Migration.Common;
using RalmeNo.Migration.Contract.Contract.Object.SlackChat;

namespace TeamChatJob
{
    /// <summary>
    /// Settings of one Migrate run; Source and Destination are folders given to each service as
    /// TenantFolder, and the two user values also form the encryption key and mapping identity.
    /// </summary>
    public class MigrateOptions
    {
        /// <summary>
        /// Must be a DataProviderType name, matched case-sensitively by Enum.Parse.
        /// </summary>
        public string Provider { get; set; }

        public string Source { get; set; }

        public string SourceUser { get; set; }

        public string Destination { get; set; }

        public string DestinationUser { get; set; }

        public string JobFolder { get; set; }

        /// <summary>
        /// Null falls back to a manager folder inside JobFolder.
        /// </summary>
        public string ManagerFolder { get; set; }

        /// <summary>
        /// Path of a JSON CopyPolicy; null gives a default CopyPolicy, whose Properties seed
        /// operateParams.
        /// </summary>
        public string PolicyFile { get; set; }
    }

    /// <summary>
    /// The job engine's loop around the plug-in: builds the job, its services, report centers and
    /// plugins, then runs the hooks on every plugin in list order.
    /// </summary>
    public class JobRunner
    {
        private readonly TextWriter output;

        /// <summary>
        /// Set by Migrate; Context reads it, so no context can be built before Migrate assigns it.
        /// </summary>
        private TCPluginBuilder builder;

        private List<DataPlugin> plugins;

        /// <summary>
        /// The policy properties plus the source connection and scope user name; copied into every
        /// service's properties and passed to every plugin context.
        /// </summary>
        private Dictionary<string, object> operateParams;

        /// <summary>
        /// Set when the source validates; if still null, source.Cache.ChatUser is written as the
        /// chat user instead.
        /// </summary>
        private DataObject sourceChatUser;

        public JobRunner(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Blocks on each async step; every result is cast to AnalyzeObjectTypeEntity, so any other
        /// type throws InvalidCastException. Always returns 0.
        /// </summary>
        public static int Analyze(string tenantFolder, TextWriter output)
        {
            AnalyzeRequestMessage request = new AnalyzeRequestMessage();
            request.DataSource.Provider = DataProviderType.Teams.ToString();
            request.DataSource.Properties[TCSettingSchema.TenantFolder] = tenantFolder;
            TCAnalyzeService service = new TCAnalyzeService(null, new CancellationTokenSource());
            IAsyncEnumerator<object> results = service.Analyze(request).GetAsyncEnumerator();
            while (results.MoveNextAsync().AsTask().Result)
            {
                AnalyzeObjectTypeEntity entity = (AnalyzeObjectTypeEntity)results.Current;
                output.WriteLine($"{(TCObjectLevel)entity.Type}: {entity.TotalCount}");
            }
            return 0;
        }

        public int Migrate(MigrateOptions options)
        {
            // Enum.Parse throws ArgumentException for a name that DataProviderType does not
            // declare.
            DataProviderType providerType = (DataProviderType)Enum.Parse(typeof(DataProviderType), options.Provider);
            Directory.CreateDirectory(options.JobFolder);
            TCGlobalCache.JobFolder = options.JobFolder;
            // Static state read by the plug-in; with source user "s" and destination user "d", the
            // key is "s|d".
            TCGlobalCache.EncryptionKey = options.SourceUser + "|" + options.DestinationUser;
            TCGlobalCache.SourceUserId = options.SourceUser;
            TCGlobalCache.DestinationUserId = options.DestinationUser;
            WcfUtility.ManagerFolder = options.ManagerFolder ?? Path.Combine(options.JobFolder, "manager");
            CopyPolicy policy = options.PolicyFile == null ? new CopyPolicy() : JsonConvert.DeserializeObject<CopyPolicy>(File.ReadAllText(options.PolicyFile));
            // A new GUID per run gives each run its own job id; the same id goes into the run
            // setting registered below.
            CopyRequestMessage copyRequest = new CopyRequestMessage
            {
                JobId = Guid.NewGuid().ToString(),
                MappingIdentity = options.SourceUser + "|" + options.DestinationUser,
                SourceProvider = new ProviderInfo { Provider = providerType.ToString() },
                Policy = policy
            };
            // Registered in Resolver.Default as the MigrationMessage, carrying the copy request, a
            // run setting with the same job id and one default user mapping.
            Resolver.Default.Register<MigrationMessage>(new TeamChatMigrationMessage { sassMassage = copyRequest, RunSetting = new TeamChatRunSetting { JobId = copyRequest.JobId }, MappingDtos = { new TeamChatUserMappingDto() } });

            ReportCenter.Instance.Database = new DatabaseHelper(Path.Combine(options.JobFolder, "job.db"), "", false);
            TCAnalyzeReportCenter jobReport = new TCAnalyzeReportCenter { JobId = copyRequest.JobId, ReportFolder = options.JobFolder };
            ReportCenter.Instance.JobReport = jobReport;
            // Report types arrive as ints and are read as TCObjectLevel before ReportType maps
            // them to a character; each recorded row is also echoed to output.
            ReportCenter.Instance.ReportTypeResolver = dataType => ReportType((TCObjectLevel)dataType);
            ReportCenter.Instance.ReportRecorded += row => output.WriteLine($"{(SyncStatus)row.Status} {(TCObjectLevel)row.SourceType} {row.SourceName} {row.Comment}");
            jobReport.InitializeDatabase();

            // Starts from a copy of the policy properties; the two indexer assignments overwrite
            // any policy entry with the same key.
            operateParams = new Dictionary<string, object>(policy.Properties)
            {
                [CommonSchema.SourceConnection] = new SlackChatConnectionContent { Path = options.Source, DomainAndUserName = string.Empty, Password = string.Empty },
                [CommonSchema.SourceScopeUserName] = options.SourceUser
            };
            // The source factory depends on the provider; the destination always uses TCFactory.
            TCService source = CreateSource(providerType, options);
            TCService destination = CreateService(new TCFactory(), options.Destination, options.DestinationUser, DataRole.Destination);
            // Both services share one report center, so source and destination records go to the
            // same reports.
            DataReportCenter reportCenter = new TCReportBuilder().Build(providerType);
            source.ReportCenter = reportCenter;
            destination.ReportCenter = reportCenter;

            builder = new TCPluginBuilder { message = copyRequest };
            plugins = builder.Build().ToList();
            // Every plugin is initialized with a destination context before any validation.
            plugins.ForEach(plugin => plugin.Initialize(Context(destination, null, null)));
            // What the source cannot read goes to the same error handlers as the destination's.
            source.OnErrorOccurred = destination.OnErrorOccurred;

            // The destination is validated only when the source passes, as ?? stops at the first
            // non-null failure.
            OperationResponse failure = Validate(source) ?? Validate(destination);
            if (failure != null)
            {
                ReportCenter.Instance.RecordFailedReport(failure);
                // The message falls back to the message key; the returned value still depends on
                // the report center's final status.
                return Finish(jobReport, failure.Message ?? failure.MessageKey, JobStatus.Failed);
            }

            // Chats are listed in full first so the job progress total is known before any chat is
            // migrated.
            List<DataContainer> chats = ReadChats(source).ToList();
            jobReport.SetTotalCountForJobProgress(chats.Count);
            // The chat user goes through BeforeWrite and Write with no parent, before any chat.
            DataPluginContext userContext = Context(destination, null, sourceChatUser ?? source.Cache.ChatUser);
            plugins.ForEach(plugin => plugin.BeforeWrite(userContext));
            Write(destination, null, userContext);

            foreach (DataContainer chat in chats)
            {
                // Checked before each chat; chats already migrated stay written and the run still
                // finishes with Completed.
                if (StopController.NeedStopJob || TCService.TopLevelFailed)
                {
                    break;
                }
                MigrateChat(source, destination, chat);
            }

            // Completed runs on every plugin with a source context, then with a destination
            // context, and all locks are released after both.
            plugins.ForEach(plugin => plugin.Completed(Context(source, null, null)));
            plugins.ForEach(plugin => plugin.Completed(Context(destination, null, null)));
            TMSingleBase<LockManager>.Instance.ReleaseAll();
            return Finish(jobReport, null, JobStatus.Completed);
        }

        /// <summary>
        /// Runs the validate hooks on one service and returns null on success or the failing
        /// response. A plugin can terminate the context in BeforeValidate to skip service.Validate,
        /// yet AfterValidate still runs; if no OperationResponse is left in OriginalDataObject
        /// then, the result is ScopeUserNotFound.
        /// </summary>
        private OperationResponse Validate(TCService service)
        {
            DataPluginContext context = Context(service, null, null);
            plugins.ForEach(plugin => plugin.BeforeValidate(context));
            if (!context.IsTerminate)
            {
                context.OriginalDataObject = service.Validate(operateParams).Result;
            }
            plugins.ForEach(plugin => plugin.AfterValidate(context));
            OperationResponse response = context.OriginalDataObject as OperationResponse ?? new OperationResponse(ErrorCodeCenter.ScopeUserNotFound);
            if (response.Result != OperationResult.Success)
            {
                return response;
            }
            // Only the source's validation records the top-level id and chat user; Migrate uses
            // sourceChatUser right after validation.
            if (service.DataRole == DataRole.Source)
            {
                ReportCenter.SourceTopLevelId = TCGlobalCache.SourceUserId;
                // The chat user is the source's own user object that its validation resolved.
                sourceChatUser = response.GetData() as DataObject;
            }
            return null;
        }

        /// <summary>
        /// A chat is skipped when AfterRead terminates it or TryLock on its id fails; ReleaseAll at
        /// the end of Migrate frees the locks.
        /// </summary>
        private void MigrateChat(TCService source, TCService destination, DataContainer chat)
        {
            DataPluginContext readContext = Context(source, null, chat);
            plugins.ForEach(plugin => plugin.AfterRead(readContext));
            if (readContext.IsTerminate || !TMSingleBase<LockManager>.Instance.TryLock(chat.Id))
            {
                return;
            }

            DataPluginContext chatContext = Context(destination, null, chat);
            plugins.ForEach(plugin => plugin.BeforeWrite(chatContext));
            // If no write of the chat succeeded, none of its children are read.
            if (!Write(destination, chat, chatContext))
            {
                return;
            }
            // RecordReport may be unset; the ?. then skips the record.
            destination.ReportCenter.RecordReport?.Invoke(destination, new DataEventArgs<DataContainer> { SourceDataObject = chat });

            // Batches come from an iterator, so each is read only after the previous batch is
            // written.
            foreach (List<DataItem> batch in source.TCServiceDescriptor.IsMigrateChatAsHtml ? ReadHtmlChildren(source, chat) : ReadChildren(source, chat))
            {
                WriteBatch(destination, chat, batch);
            }
            // Members held back in ChatMembersCache are removed and written after the messages, so
            // they are written once.
            if (destination.ChatMembersCache.TryRemove(chat.Id, out List<DataItem> heldMembers))
            {
                WriteBatch(destination, chat, heldMembers);
            }
            // Pins seen once are held by the plugin and handed over again once the chat's messages are posted.
            if (destination.PinnedMessageCache.TryGetValue(chat.Id, out List<TCPinnedMessage> heldPins))
            {
                // TryGetValue leaves the pins in PinnedMessageCache after they are written.
                WriteBatch(destination, chat, heldPins.Cast<DataItem>().ToList());
            }
        }

        /// <summary>
        /// An empty batch runs no plugin hook; otherwise BeforeWrite sees the batch with the chat
        /// as parent.
        /// </summary>
        private void WriteBatch(TCService destination, DataContainer chat, List<DataItem> batch)
        {
            if (batch.Count == 0)
            {
                return;
            }
            DataPluginContext context = Context(destination, chat, batch);
            plugins.ForEach(plugin => plugin.BeforeWrite(context));
            Write(destination, chat, context);
        }

        /// <summary>
        /// Writes what BeforeWrite left in AfterDataObject, one object or each item of a batch, and
        /// hands every response to AfterWrite. Returns whether anything was written successfully.
        /// </summary>
        private bool Write(TCService destination, DataContainer parent, DataPluginContext context)
        {
            // A terminated context, or nothing left by BeforeWrite, counts as nothing written.
            if (context.IsTerminate || context.AfterDataObject == null)
            {
                return false;
            }
            // Anything other than a single DataObject is read as a sequence keeping only its
            // DataObject elements; a value that is neither throws InvalidCastException.
            IEnumerable<DataObject> items = context.AfterDataObject is DataObject single ? new[] { single } : ((System.Collections.IEnumerable)context.AfterDataObject).OfType<DataObject>().ToList();
            bool written = false;
            foreach (DataObject item in items)
            {
                OperationResponse response = destination.Write(item).Result;
                // One success is enough: of three items with one success, the result is true.
                written |= response.Result == OperationResult.Success;
                DataPluginContext afterContext = Context(destination, parent, response);
                // AfterWrite runs once per item with that item's response, whatever the result.
                plugins.ForEach(plugin => plugin.AfterWrite(afterContext));
            }
            return written;
        }

        /// <summary>
        /// Each call builds a fresh context, so plugin changes last only for the one hook round
        /// that shares it; within a ForEach each plugin sees the changes of the plugins before it.
        /// </summary>
        private DataPluginContext Context(DataService service, DataContainer parent, object dataObject)
        {
            DataPluginContext context = builder.BuildPluginContext(service, parent, operateParams);
            context.OriginalDataObject = dataObject;
            return context;
        }

        /// <summary>
        /// Slack and GoogleChat get their own factories; every other provider, Teams included, uses
        /// TCFactory.
        /// </summary>
        private TCService CreateSource(DataProviderType providerType, MigrateOptions options)
        {
            switch (providerType)
            {
                case DataProviderType.Slack:
                    return CreateService(new SCFactory(), options.Source, options.SourceUser, DataRole.Source);
                case DataProviderType.GoogleChat:
                    return CreateService(new GCFactory(), options.Source, options.SourceUser, DataRole.Source);
                default:
                    return CreateService(new TCFactory(), options.Source, options.SourceUser, DataRole.Source);
            }
        }

        private TCService CreateService(DataProviderFactory factory, string folder, string scopeUser, DataRole role)
        {
            // Each service gets its own copy of operateParams with folder, scope user and role
            // added, so these keys never reach operateParams.
            Dictionary<string, object> properties = new Dictionary<string, object>(operateParams)
            {
                [TCSettingSchema.TenantFolder] = folder,
                ["ScopeUser"] = scopeUser,
                [CommonSchema.DataRole] = role
            };
            // The cast throws InvalidCastException if the factory's service is not a TCService.
            return (TCService)factory.CreateService(factory.CreateServiceDescriptor(properties));
        }

        private static IEnumerable<DataContainer> ReadChats(TCService source)
        {
            // The SCService and GCService cases are tested before the default, each taking its
            // chats from that service's own method.
            switch (source)
            {
                case SCService slack:
                    return slack.GetChats();
                case GCService google:
                    return google.GetSpaces();
                default:
                    return source.GetChats();
            }
        }

        /// <summary>
        /// A chat's children in the order the plugins expect: members (held back until the chat's
        /// messages are complete), messages, pinned messages, tabs, files, then HTML pages.
        /// </summary>
        private static IEnumerable<List<DataItem>> ReadChildren(TCService source, DataContainer chat)
        {
            // Each batch is listed in full with ToList; Slack and Google chats yield members,
            // messages and files, Teams chats members, messages, pins and tabs. A chat whose type
            // does not match the service makes the cast throw.
            switch (source)
            {
                case SCService slack:
                    SCChat slackChat = (SCChat)chat;
                    yield return slack.GetMembers(slackChat).Cast<DataItem>().ToList();
                    yield return slack.GetMessages(slackChat).Cast<DataItem>().ToList();
                    yield return slack.GetChatFiles(slackChat).Cast<DataItem>().ToList();
                    break;
                case GCService google:
                    GCSpace space = (GCSpace)chat;
                    yield return google.GetMembers(space).Cast<DataItem>().ToList();
                    yield return google.GetMessages(space).Cast<DataItem>().ToList();
                    yield return google.GetChatFiles(space).Cast<DataItem>().ToList();
                    break;
                default:
                    TCChat teamsChat = (TCChat)chat;
                    yield return source.GetMembers(teamsChat).Cast<DataItem>().ToList();
                    yield return source.GetMessages(teamsChat).Cast<DataItem>().ToList();
                    yield return source.GetPinnedMessages(teamsChat).Cast<DataItem>().ToList();
                    yield return source.GetChatTabs(teamsChat).Cast<DataItem>().ToList();
                    break;
            }
        }

        /// <summary>
        /// In the HTML mode, a chat's HTML chat (its destination chat's tab), then its page, once the page passes AfterRead.
        /// </summary>
        private IEnumerable<List<DataItem>> ReadHtmlChildren(TCService source, DataContainer chat)
        {
            (DataItem htmlChat, DataItem page) = source switch
            {
                SCService slack => ((DataItem)new SCHtmlChat((SCChat)chat), (DataItem)slack.GetMessageHtml((SCChat)chat)),
                GCService google => (new GCHtmlChat((GCSpace)chat), google.GetMessageHtml((GCSpace)chat)),
                _ => (new TCHtmlChat((TCChat)chat, source), source.GetMessageHtml((TCChat)chat))
            };
            // The page is read when enumeration starts and passes AfterRead with the chat as
            // parent; a terminated context yields no batch.
            DataPluginContext readContext = Context(source, chat, page);
            plugins.ForEach(plugin => plugin.AfterRead(readContext));
            if (!readContext.IsTerminate)
            {
                // The HTML chat is yielded first, so it is written before its page.
                yield return new List<DataItem> { htmlChat };
                yield return new List<DataItem> { page };
            }
        }

        /// <summary>
        /// The job report counts records by a type character: chats, the chat user, members,
        /// messages (with HTML pages), files and tabs (with HTML chats).
        /// </summary>
        private static char ReportType(TCObjectLevel level)
        {
            // Levels not listed here map to 'c'.
            switch (level)
            {
                case TCObjectLevel.Tenant:
                case TCObjectLevel.ChatUser:
                    return TCLevel.TopLevelOwner;
                case TCObjectLevel.Member:
                    return TCLevel.ChatOwner;
                case TCObjectLevel.Message:
                case TCObjectLevel.SlackMessage:
                case TCObjectLevel.ChatPinMsgs:
                case TCObjectLevel.MessageHtml:
                    return TCLevel.HtmlComment;
                case TCObjectLevel.ChatFile:
                    return TCLevel.HtmlAttachment;
                case TCObjectLevel.ChatTab:
                case TCObjectLevel.HtmlChat:
                    return TCLevel.TeamsTab;
                default:
                    return 'c';
            }
        }

        /// <summary>
        /// Prints the summaries as key=value pairs joined by spaces, e.g. "A=1 B=2" with the
        /// trailing space trimmed; returns 0 when the final status is Completed or Exception, else
        /// 1, so a Failed run returns 1.
        /// </summary>
        private int Finish(TCAnalyzeReportCenter jobReport, string errorMessage, JobStatus status)
        {
            jobReport.DoFinish(errorMessage, status);
            StringBuilder summary = new StringBuilder();
            foreach (JobSummary item in jobReport.JobSummaries)
            {
                summary.Append(item.Key).Append('=').Append(item.Value).Append(' ');
            }
            output.WriteLine(summary.ToString().TrimEnd());
            return jobReport.FinalStatus == JobStatus.Completed || jobReport.FinalStatus == JobStatus.Exception ? 0 : 1;
        }
    }
}
