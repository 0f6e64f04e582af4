/*
 * Buffers and stores chat migration mappings for Teams, Google Chat and Slack jobs, and
 * coordinates per-chat lock tokens with a remote manager service. The constructor binds five
 * service delegates by platform and hooks the LockManager's lock, history and release handlers to
 * this class when none are set yet. LoadChatInformationMapping downloads a chat's mapping
 * database, fills the in-memory caches and registers the database in TenantLeavelDatabases.
 * Mappings then arrive through AddMapping, are buffered in cachedRecord, and are written by
 * SaveOrUpdateMapping to the report database or to that chat's database. Flush and ReleaseToken
 * upload the chat database files back to the service, and ReleaseToken also unregisters them,
 * deletes the local files and releases the tokens.
 */
using RalmeNo.Adonis.Migration.Contract.googleChat;
using RalmeNo.Adonis.Migration.Contract.Object;
using RalmeNo.Adonis.Migration.Contract.SlackChat;
using RalmeNo.Adonis.Migration.Contract.TeamChat;
using RalmeNo.Adonis.Migration.Contract.TeamChat.Object;
using RalmeNo.Common;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using Util.ChatUtil;

using Data.Processor.Plugin;

using Data.Processor.Utility;
using Data.Processor.Message;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Data.Wrapper.Teams;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Data.Processor.TeamChat
{
	public class TCReportCenter : DataReportCenter
	{
		protected static readonly AveLogger logger = new AveLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Legacy path for persisting a chat mapping; AddMapping and SaveChatMapping use it only
		/// when LockManager.IsNewLogic is false.
		/// </summary>
		private Action<SaveChatMappingRequest> SaveChatMappingDelegate;

		/// <summary>
		/// Fetches a chat's stored mapping database bytes plus its chat mapping fields;
		/// LoadChatInformationMapping calls it.
		/// </summary>
		private Func<GetChatMappingAndMessageRequest, GetChatMappingAndMessageResponse> GetChatMappingAndMessageDelegate;

		/// <summary>
		/// Uploads a per-chat database file; Flush and ReleaseToken call it.
		/// </summary>
		private Action<SaveChatMessageDBFileRequest> SaveChatMessageDBFileDelegate;

		/// <summary>
		/// Asks the service to grant or extend a chat's sync token; RefreshLock reaches it through
		/// GetSyncToken.
		/// </summary>
		private Func<GetSyncTokenRequest, GetSyncTokenResponse> GetSyncTokenDelegate;

		/// <summary>
		/// Releases the tokens of every chat id that ReleaseToken unregistered, sent as one batch.
		/// </summary>
		private Action<ReleaseTokenRequest> ReleaseTokenDelegate;

		internal static readonly DataVersion CurrentDataVersion = DataVersion.V1;

		/// <summary>
		/// Static, so every constructor call overwrites it and the most recently constructed
		/// instance's type decides file naming in GetDBName, LoadChatInformationMapping, Flush and
		/// ReleaseToken for all instances.
		/// </summary>
		public static DataProviderType PlatformType = DataProviderType.Teams;

		/// <summary>
		/// Open per-chat mapping databases keyed by source chat id. LoadChatInformationMapping adds
		/// or replaces entries, ReleaseToken removes them, and SaveOrUpdateMapping and
		/// SaveChatMapping_New write only to chats that have an entry.
		/// </summary>
		public static ConcurrentDictionary<string, DatabaseHelper> TenantLeavelDatabases = new ConcurrentDictionary<string, DatabaseHelper>();

		/// <summary>
		/// Loaded once from the report database on first read of HtmlChatMappingDBCache; nothing in
		/// this class adds to it afterwards, so HTML mappings saved later do not appear in it.
		/// </summary>
		private ConcurrentBag<HtmlChatMappingEntity> htmlChatMappingDBCache;

		/// <summary>
		/// Always points at sharedDbLocker, so buffering, flushing and lock refreshes are
		/// serialized across every instance.
		/// </summary>
		private readonly object dbLocker;

		private static readonly object sharedDbLocker = new object();

		/// <summary>
		/// Static pending-write buffer shared by all instances and guarded by dbLocker;
		/// SaveOrUpdateMapping drains it and clears it.
		/// </summary>
		private static List<ChatMappingBaseEntity> cachedRecord = new List<ChatMappingBaseEntity>();

		public virtual IReadOnlyCollection<HtmlChatMappingEntity> HtmlChatMappingDBCache
		{
			get
			{
				if (htmlChatMappingDBCache == null)
				{
					htmlChatMappingDBCache = new ConcurrentBag<HtmlChatMappingEntity>(ReportCenter.Instance.Database.LoadAll<HtmlChatMappingEntity>());
				}
				return htmlChatMappingDBCache;
			}
		}

		public TCReportCenter(DataProviderType type)
		{
			// The lock is shared before Initialization runs, because the handlers registered there
			// can call into RefreshLock as soon as they are hooked.
			dbLocker = sharedDbLocker;
			PlatformType = type;
			// Initialization runs before the platform check, so an unsupported type still sets
			// PlatformType and hooks the handlers before the constructor throws.
			Initialization();
			switch (PlatformType)
			{
			case DataProviderType.GoogleChat:
			{
				IMGoogleChatMigrationIncrementalService googleChatManagerService = WcfUtility.GetManagerService<IMGoogleChatMigrationIncrementalService>();
				SaveChatMappingDelegate = new Action<SaveChatMappingRequest>(googleChatManagerService.SaveChatMapping);
				GetChatMappingAndMessageDelegate = new Func<GetChatMappingAndMessageRequest, GetChatMappingAndMessageResponse>(googleChatManagerService.GetChatMappingAndMessage);
				SaveChatMessageDBFileDelegate = new Action<SaveChatMessageDBFileRequest>(googleChatManagerService.SaveChatMessageDBFile);
				GetSyncTokenDelegate = new Func<GetSyncTokenRequest, GetSyncTokenResponse>(googleChatManagerService.GetSyncToken);
				ReleaseTokenDelegate = new Action<ReleaseTokenRequest>(googleChatManagerService.ReleaseToken);
				break;
			}
			case DataProviderType.SlackChat:
			{
				IMSlackChatMigrationIncrementalService slackChatManagerService = WcfUtility.GetManagerService<IMSlackChatMigrationIncrementalService>();
				SaveChatMappingDelegate = new Action<SaveChatMappingRequest>(slackChatManagerService.SaveChatMapping);
				GetChatMappingAndMessageDelegate = new Func<GetChatMappingAndMessageRequest, GetChatMappingAndMessageResponse>(slackChatManagerService.GetChatMappingAndMessage);
				SaveChatMessageDBFileDelegate = new Action<SaveChatMessageDBFileRequest>(slackChatManagerService.SaveChatMessageDBFile);
				GetSyncTokenDelegate = new Func<GetSyncTokenRequest, GetSyncTokenResponse>(slackChatManagerService.GetSyncToken);
				ReleaseTokenDelegate = new Action<ReleaseTokenRequest>(slackChatManagerService.ReleaseToken);
				break;
			}
			case DataProviderType.Teams:
			{
				IMTeamChatMigrationIncrementalService managerService = WcfUtility.GetManagerService<IMTeamChatMigrationIncrementalService>();
				SaveChatMappingDelegate = new Action<SaveChatMappingRequest>(managerService.SaveChatMapping);
				GetChatMappingAndMessageDelegate = new Func<GetChatMappingAndMessageRequest, GetChatMappingAndMessageResponse>(managerService.GetChatMappingAndMessage);
				SaveChatMessageDBFileDelegate = new Action<SaveChatMessageDBFileRequest>(managerService.SaveChatMessageDBFile);
				GetSyncTokenDelegate = new Func<GetSyncTokenRequest, GetSyncTokenResponse>(managerService.GetSyncToken);
				ReleaseTokenDelegate = new Action<ReleaseTokenRequest>(managerService.ReleaseToken);
				break;
			}
			default:
				throw new ArgumentOutOfRangeException("type");
			}
			// Only the first instance to get here is hooked; later instances leave the existing
			// release handler in place.
			if (TMSingleBase<LockManager>.Instance.ReleaseAllTokenDelegate == null)
			{
				TMSingleBase<LockManager>.Instance.ReleaseAllTokenDelegate += ReleaseToken;
			}
		}

		/// <summary>
		/// Hooks GetChatLock and LoadChatInformationMapping into the LockManager singleton, each
		/// only if no handler is set, so the first instance constructed serves every later caller.
		/// </summary>
		private void Initialization()
		{
			if (TMSingleBase<LockManager>.Instance.GetChatLockHandler == null)
			{
				LockManager locker = TMSingleBase<LockManager>.Instance;
				locker.GetChatLockHandler += GetChatLock;
			}
			if (TMSingleBase<LockManager>.Instance.GetChatHistoryInfoHandler == null)
			{
				TMSingleBase<LockManager>.Instance.GetChatHistoryInfoHandler += LoadChatInformationMapping;
			}
		}

		/// <summary>
		/// Buffers a mapping and writes the buffer once it holds 100 records or when forceFlush is
		/// set. For example, after 99 buffered records the 100th add writes all 100 and empties the
		/// buffer.
		/// </summary>
		public void SaveOrUpdateDBRecord(ChatMappingBaseEntity mapping, bool forceFlush = false)
		{
			lock (dbLocker)
			{
				cachedRecord.Add(mapping);
				if (cachedRecord.Count >= 100 || forceFlush)
				{
					SaveOrUpdateMapping();
				}
			}
		}

		/// <summary>
		/// Builds the file name the service knows a chat's database by: colons are removed and
		/// ".db" is appended, and Google Chat ids also lose slashes. For example, "spaces/AB:C"
		/// becomes "spacesABC.db" for Google Chat and "spaces/ABC.db" otherwise.
		/// </summary>
		private string GetDBName(string value)
		{
			switch (PlatformType)
			{
			case DataProviderType.Teams:
				return value.Replace(":", "") + ".db";
			case DataProviderType.GoogleChat:
				return value.Replace(":", "").Replace("/", "") + ".db";
			case DataProviderType.SlackChat:
				return value.Replace(":", "") + ".db";
			default:
				return value.Replace(":", "") + ".db";
			}
		}

		/// <summary>
		/// Must run under dbLocker, since it reads and clears the shared static buffer.
		/// </summary>
		private void SaveOrUpdateMapping()
		{
			logger.Debug("Start to save mappings to inc db");
			// Message and tab mappings are grouped by SrcChatId because each group goes to that
			// chat's own database, while the other kinds go to the shared report database.
			Dictionary<string, List<ChatMessageMappingEntity>> messageMappingsByChat = new Dictionary<string, List<ChatMessageMappingEntity>>();
			List<HtmlChatMappingEntity> htmlChatMappings = new List<HtmlChatMappingEntity>();
			List<ChatMessageHtmlMappingEntity> messageHtmlMappings = new List<ChatMessageHtmlMappingEntity>();
			List<ChatFileMappingEntity> fileMappings = new List<ChatFileMappingEntity>();
			// Tab groups use a case-insensitive key, so chat ids differing only in case merge
			// under the first-seen spelling, which is then looked up case-sensitively in
			// TenantLeavelDatabases.
			Dictionary<string, List<ChatTabMappingEntity>> tabMappingsByChat = new Dictionary<string, List<ChatTabMappingEntity>>(StringComparer.OrdinalIgnoreCase);
			foreach (ChatMappingBaseEntity item in cachedRecord)
			{
				// A failure while sorting one record is logged and the loop moves on, so a single
				// bad record does not stop the rest of the batch.
				try
				{
					if (item is ChatMessageMappingEntity)
					{
						ChatMessageMappingEntity chatMessageMappingEntity = item as ChatMessageMappingEntity;
						if (messageMappingsByChat.ContainsKey(chatMessageMappingEntity.SrcChatId))
						{
							messageMappingsByChat[chatMessageMappingEntity.SrcChatId].Add(chatMessageMappingEntity);
							continue;
						}
						List<ChatMessageMappingEntity> chatMessageMappings = new List<ChatMessageMappingEntity>();
						chatMessageMappings.Add(chatMessageMappingEntity);
						messageMappingsByChat.Add(chatMessageMappingEntity.SrcChatId, chatMessageMappings);
					}
					else if (item is HtmlChatMappingEntity)
					{
						htmlChatMappings.Add(item as HtmlChatMappingEntity);
					}
					else if (item is ChatMessageHtmlMappingEntity)
					{
						(item as ChatMessageHtmlMappingEntity).MessageHtmlName=(item as ChatMessageHtmlMappingEntity).MessageHtmlName.IllegalCharReplace();
						// The HTML name was already cleaned in place on the buffered object before
						// it was added.
						messageHtmlMappings.Add(item as ChatMessageHtmlMappingEntity);
					}
					else if (item is ChatFileMappingEntity)
					{
						fileMappings.Add(item as ChatFileMappingEntity);
					}
					else if (item is ChatTabMappingEntity)
					{
						ChatTabMappingEntity chatTabMappingEntity = item as ChatTabMappingEntity;
						if (tabMappingsByChat.ContainsKey(chatTabMappingEntity.SrcChatId))
						{
							tabMappingsByChat[chatTabMappingEntity.SrcChatId].Add(chatTabMappingEntity);
							continue;
						}
						List<ChatTabMappingEntity> chatTabMappings = new List<ChatTabMappingEntity>();
						chatTabMappings.Add(chatTabMappingEntity);
						tabMappingsByChat.Add(chatTabMappingEntity.SrcChatId, chatTabMappings);
					}
				}
				catch (Exception ex)
				{
					logger.Error("Save mapping {0} exception {1}", JsonConvert.SerializeObject(item), ex);
				}
			}
			// The writes are waited on one after another; an exception from any of them propagates
			// before the buffer is cleared, leaving the records buffered.
			ReportCenter.Instance.Database.ReplaceInto(htmlChatMappings).Wait();
			ReportCenter.Instance.Database.ReplaceInto(messageHtmlMappings).Wait();
			ReportCenter.Instance.Database.ReplaceInto(fileMappings).Wait();
			foreach (KeyValuePair<string, List<ChatTabMappingEntity>> tabGroup in tabMappingsByChat)
			{
				if (TenantLeavelDatabases.ContainsKey(tabGroup.Key))
				{
					TenantLeavelDatabases[tabGroup.Key].ReplaceInto(tabGroup.Value).Wait();
					continue;
				}
				// Groups without a registered chat database are only logged, and because the
				// buffer is cleared below they are not retried.
				logger.Error("Can not find chat tab " + tabGroup.Key + " TentantLeavelDatabase");
			}
			foreach (KeyValuePair<string, List<ChatMessageMappingEntity>> messageGroup in messageMappingsByChat)
			{
				if (TenantLeavelDatabases.ContainsKey(messageGroup.Key))
				{
					TenantLeavelDatabases[messageGroup.Key].ReplaceInto(messageGroup.Value).Wait();
					continue;
				}
				logger.Error("Can not find chat " + messageGroup.Key + " TentantLeavelDatabase");
			}
			cachedRecord.Clear();
		}

		/// <summary>
		/// Sends each supported mapping type to its destination. Chat mappings are saved at once;
		/// message, tab and file mappings are buffered; HTML chat mappings are buffered with an
		/// immediate flush. Nothing happens unless the current migration message is a
		/// CopyRequestMessage.
		/// </summary>
		public void AddMapping<T>(T mapping)
		{
			object obj = Resolver.Default.Resolve<MigrationMessage>().sassMassage;
			if (!(obj is CopyRequestMessage))
			{
				return;
			}
			CopyRequestMessage copyRequestMessage = obj as CopyRequestMessage;
			if (mapping is ChatMappingEntity)
			{
				// A clone is used, so later changes to the caller's object do not reach the cache
				// or the saved record.
				ChatMappingEntity cloneChatMappingEntity = mapping.Clone<ChatMappingEntity>();
				CommonCache.ChatMappingDBCache.TryGetValue(cloneChatMappingEntity.SrcId, out ChatMappingEntity value);
				// The request is filled before the cache is reconciled below, so on the legacy
				// path its ChatToken comes only from the existing cache entry.
				SaveChatMappingRequest saveChatMappingRequest = new SaveChatMappingRequest();
				saveChatMappingRequest.SrcId = cloneChatMappingEntity.SrcId;
				saveChatMappingRequest.DestId = cloneChatMappingEntity.DestId;
				saveChatMappingRequest.ChatToken = value?.ChatToken;
				saveChatMappingRequest.SrcChatCreateTime = cloneChatMappingEntity.SrcChatCreateTime;
				saveChatMappingRequest.DestChatCreateTime = cloneChatMappingEntity.DestChatCreateTime;
				saveChatMappingRequest.SrcTenantId = TCGlobalCache.SourceTenantId;
				saveChatMappingRequest.DestTenantId = TCGlobalCache.DestinationTenantId;
				saveChatMappingRequest.MappingIdentity = copyRequestMessage.MappingIdentity;
				if (value != null)
				{
					// An existing entry keeps its own object; a changed DestId is written into it
					// in place, and the TryAdd that follows does not replace it.
					if (!string.Equals(value.DestId, cloneChatMappingEntity.DestId, StringComparison.OrdinalIgnoreCase))
					{
						value.DestId = cloneChatMappingEntity.DestId;
						CommonCache.ChatMappingDBCache.TryAdd(saveChatMappingRequest.SrcId, value);
					}
					if (cloneChatMappingEntity.ChatToken.IsNullOrEmpty())
					{
						cloneChatMappingEntity.ChatToken = value?.ChatToken;
					}
				}
				else
				{
					CommonCache.ChatMappingDBCache.TryAdd(cloneChatMappingEntity.SrcId, cloneChatMappingEntity);
				}
				if (TMSingleBase<LockManager>.Instance.IsNewLogic)
				{
					SaveChatMapping_New(cloneChatMappingEntity);
				}
				else
				{
					SaveChatMappingDelegate(saveChatMappingRequest);
				}
				return;
			}
			if (mapping is ChatMessageHtmlMappingEntity)
			{
				SaveOrUpdateDBRecord(mapping as ChatMessageHtmlMappingEntity);
				return;
			}
			if (mapping is HtmlChatMappingEntity)
			{
				SaveOrUpdateDBRecord(mapping as HtmlChatMappingEntity, true);
				return;
			}
			if (mapping is ChatMessageMappingEntity)
			{
				ChatMessageMappingEntity messageMapping = mapping as ChatMessageMappingEntity;
				// The source-to-destination message id pair is cached right away, so lookups see
				// it before the buffered record reaches the chat database.
				TMSingleBase<TCMappingCache>.Instance.MessageMapping[messageMapping.SrcId] = messageMapping.DestId;
				SaveOrUpdateDBRecord(messageMapping);
				return;
			}
			if (mapping is ChatFileMappingEntity)
			{
				SaveOrUpdateDBRecord(mapping as ChatFileMappingEntity);
				return;
			}
			if (mapping is ChatTabMappingEntity)
			{
				ChatTabMappingEntity tabMapping = mapping as ChatTabMappingEntity;
				// Tab ids are written into the same MessageMapping dictionary as message ids.
				TMSingleBase<TCMappingCache>.Instance.MessageMapping[tabMapping.SrcId] = tabMapping.DestId;
				SaveOrUpdateDBRecord(tabMapping);
			}
		}

		/// <summary>
		/// Re-saves the cached chat mapping for a chat id. A missing key does nothing and is not
		/// logged; only a key whose cached value is null is logged.
		/// </summary>
		internal void SaveChatMapping(string chatId)
		{
			if (CommonCache.ChatMappingDBCache.TryGetValue(chatId, out ChatMappingEntity value))
			{
				if (value != null)
				{
					object obj = Resolver.Default.Resolve<MigrationMessage>().sassMassage;
					if (!(obj is CopyRequestMessage))
					{
						return;
					}
					CopyRequestMessage copyRequestMessage = obj as CopyRequestMessage;
					SaveChatMappingRequest saveChatMappingRequest = new SaveChatMappingRequest();
					saveChatMappingRequest.SrcId = value.SrcId;
					saveChatMappingRequest.DestId = value.DestId;
					saveChatMappingRequest.ChatToken = value.ChatToken;
					saveChatMappingRequest.SrcChatCreateTime = value.SrcChatCreateTime;
					saveChatMappingRequest.DestChatCreateTime = value.DestChatCreateTime;
					saveChatMappingRequest.SrcTenantId = TCGlobalCache.SourceTenantId;
					saveChatMappingRequest.DestTenantId = TCGlobalCache.DestinationTenantId;
					saveChatMappingRequest.MappingIdentity = copyRequestMessage.MappingIdentity;
					if (TMSingleBase<LockManager>.Instance.IsNewLogic)
					{
						SaveChatMapping_New(value);
					}
					else
					{
						SaveChatMappingDelegate(saveChatMappingRequest);
					}
				}
				else
				{
					logger.Error("Failed to update chat mapping, no record in data base, chat ID:" + chatId);
				}
			}
		}

		/// <summary>
		/// Writes one chat mapping into that chat's own database, which LoadChatInformationMapping
		/// must have registered first.
		/// </summary>
		public void SaveChatMapping_New(ChatMappingEntity chatMappingEntity)
		{
			if (TenantLeavelDatabases.ContainsKey(chatMappingEntity.SrcId))
			{
				if (chatMappingEntity.ChatToken != null)
				{
					// ChatToken is parsed as JSON only for logging, so a token that is not valid
					// JSON throws here before the write.
					logger.Debug(string.Format("ID ={0}. Time={1} ", chatMappingEntity.SrcId, JsonConvert.DeserializeObject(chatMappingEntity.ChatToken)));
				}
				TenantLeavelDatabases[chatMappingEntity.SrcId].ReplaceInto(new List<ChatMappingEntity> { chatMappingEntity }).Wait();
			}
			else
			{
				logger.Error("Can not find chat " + chatMappingEntity.SrcId + " TentantLeavelDatabase");
			}
		}

		/// <summary>
		/// Deletes every error code and error detail row, and the sync details whose Status is 2;
		/// any failure is logged instead of thrown.
		/// </summary>
		public void ResetMessageMigrateState()
		{
			try
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("@Status", 2);
				ReportCenter.Instance.Database.DeleteAll<ErrorCodeEntity>();
				ReportCenter.Instance.Database.DeleteAll<ErrorDetailEntity>();
				ReportCenter.Instance.Database.DeleteAll<SyncDetailEntity>("WHERE Status = @Status", dictionary);
			}
			catch (Exception ex)
			{
				logger.Error(string.Format("Failed to reset message state for advanced mode, detail:{0}", ex));
			}
		}

		/// <summary>
		/// Tries to take the chat's sync token for ChatLock.ExpiresTimeSpan. On success the
		/// returned lock carries RefreshLock so it can extend itself later; on failure a default
		/// ChatLock is returned.
		/// </summary>
		private ChatLock GetChatLock(string chatId)
		{
			TCRefreshLock tCRefreshLock = RefreshLock(chatId, ChatLock.ExpiresTimeSpan);
			if (tCRefreshLock.IsRefreshSucceed)
			{
				return new ChatLock(RefreshLock, chatId, tCRefreshLock.ExpiresOn);
			}
			return new ChatLock();
		}

		/// <summary>
		/// Prepares a chat for incremental work: downloads its mapping database, loads its message,
		/// tab and chat mappings into the shared caches, then registers the database so later
		/// writes can reach it.
		/// </summary>
		public void LoadChatInformationMapping(string chatId)
		{
			logger.Debug("Start to get history message mapping from contol for chat:" + chatId);
			GetChatMappingAndMessageRequest getChatMappingAndMessageRequest = new GetChatMappingAndMessageRequest();
			string dBName = GetDBName(chatId);
			getChatMappingAndMessageRequest.SrcId = chatId;
			getChatMappingAndMessageRequest.FileName = dBName;
			getChatMappingAndMessageRequest.SrcTenantId = TCGlobalCache.SourceTenantId;
			getChatMappingAndMessageRequest.DestTenantId = TCGlobalCache.DestinationTenantId;
			GetChatMappingAndMessageResponse getChatMappingAndMessageResponse =null;
			getChatMappingAndMessageResponse = GetChatMappingAndMessageDelegate(getChatMappingAndMessageRequest);
				// The service knows the file by its GetDBName name, but for Teams the local copy
				// is named by the MD5 hash of the colon-free chat id, and Flush and ReleaseToken
				// rebuild the same path.
				string text = PathExtension.Combine(TCGlobalCache.JobFolder, dBName);
				if (PlatformType == DataProviderType.Teams)
				{
					text = PathExtension.Combine(TCGlobalCache.JobFolder, CreateMD5Hash(chatId.Replace(":", "")) + ".db");
				}
				// With no bytes, any leftover local file is deleted so the helper below opens a
				// fresh empty database rather than stale data.
				if (getChatMappingAndMessageResponse.Bytes != null && getChatMappingAndMessageResponse.Bytes.Length > 0)
				{
					File.WriteAllBytes(text, getChatMappingAndMessageResponse.Bytes);
				}
				else if (File.Exists(text))
				{
					File.Delete(text);
				}
				DatabaseHelper databaseHelper = new DatabaseHelper(text, "", false);
				Type[] tableTypes = new Type[3]
				{
				typeof(ChatMessageMappingEntity),
				typeof(ChatMappingEntity),
				typeof(ChatTabMappingEntity)
				};
				Dictionary<Type, bool> IsUpdateSchemaFlag = new Dictionary<Type, bool>();
				// Creates the message, chat and tab mapping tables, so the loads below also work
				// on a new empty file.
				databaseHelper.InitDatabase(tableTypes, IsUpdateSchemaFlag);
				IEnumerable<ChatMessageMappingEntity> enumerable = databaseHelper.LoadAll<ChatMessageMappingEntity>();
				logger.Info($"Load {enumerable.Count()} chat information mappings form chat: {chatId} database path: {text}.");
				foreach (ChatMessageMappingEntity item in enumerable)
				{
					TCMessageMappingInfo newMapping = new TCMessageMappingInfo
					{
						SrcId = item.SrcId,
						SrcChatId = item.SrcChatId,
						DestId = item.DestId,
						DestChatId = item.DestChatId,
						SrcCreatedDateTime = item.SrcCreatedDateTime,
						SrcModifiedDateTime = item.SrcModifiedDateTime,
						SrcLastEditedDateTime = item.SrcLastEditedDateTime,
						DstCreateDateTime = item.DstCreateDateTime,
						DstModifiedDateTime = item.DstModifiedDateTime
					};
					TMSingleBase<TCMessageCache>.Instance.AddMessageMapping(newMapping);
					// Message mappings overwrite earlier in-memory values, while tab and chat
					// mappings below use TryAdd and leave existing entries untouched.
					TMSingleBase<TCMappingCache>.Instance.MessageMapping.AddOrUpdate(item.SrcId, item.DestId, (key, oldValue) => item.DestId);
				}
				foreach (ChatTabMappingEntity tabMapping in databaseHelper.LoadAll<ChatTabMappingEntity>())
				{
					CommonCache.ChatTabsMappingDBCache.TryAdd(tabMapping.SrcUniqueId, tabMapping);
				}
				// Under the new logic the chat mapping comes from the downloaded database;
				// otherwise it is rebuilt from the response, and only when the response has a
				// DestId.
				if (TMSingleBase<LockManager>.Instance.IsNewLogic)
				{
					foreach (ChatMappingEntity chatMapping in databaseHelper.LoadAll<ChatMappingEntity>())
					{
						CommonCache.ChatMappingDBCache.TryAdd(chatMapping.SrcId, chatMapping);
						// Keyed by the requested chatId rather than by the row's SrcId.
						TMSingleBase<TCMappingCache>.Instance.SrcToDstIdMapping.TryAdd(chatId, chatMapping.DestId);
					}
				}
				else if (!string.IsNullOrEmpty(getChatMappingAndMessageResponse.DestId))
				{
					ChatMappingEntity chatMappingEntity = new ChatMappingEntity();
					chatMappingEntity.SrcId = getChatMappingAndMessageRequest.SrcId;
					chatMappingEntity.DestId = getChatMappingAndMessageResponse.DestId;
					chatMappingEntity.ChatToken = getChatMappingAndMessageResponse.ChatToken;
					chatMappingEntity.SrcChatCreateTime = getChatMappingAndMessageResponse.SrcChatCreateTime;
					chatMappingEntity.DestChatCreateTime = getChatMappingAndMessageResponse.DestChatCreateTime;
					CommonCache.ChatMappingDBCache.TryAdd(chatMappingEntity.SrcId, chatMappingEntity);
					TMSingleBase<TCMappingCache>.Instance.SrcToDstIdMapping.TryAdd(chatId, getChatMappingAndMessageResponse.DestId);
				}
				// Registered last, so SaveOrUpdateMapping and SaveChatMapping_New do not write to
				// this chat until its caches are loaded.
				TenantLeavelDatabases.AddOrUpdate(chatId, databaseHelper, (key, oldValue) => databaseHelper);
				logger.Debug("Get history message mapping from contol for chat:" + chatId + " finish.");
		
		}

		/// <summary>
		/// Writes any buffered mappings, then uploads every registered chat's database file. Unlike
		/// ReleaseToken, it keeps the registrations and local files and releases no tokens.
		/// </summary>
		public void Flush()
		{
			lock (dbLocker)
			{
				if (cachedRecord.Count > 0)
				{
					SaveOrUpdateMapping();
				}
			}
			// One request object is reused; SrcId, FileName and Bytes are overwritten for each
			// chat before each upload.
			SaveChatMessageDBFileRequest saveChatMessageDBFileRequest = new SaveChatMessageDBFileRequest();
			saveChatMessageDBFileRequest.SrcTenantId = TCGlobalCache.SourceTenantId;
			saveChatMessageDBFileRequest.DestTenantId = TCGlobalCache.DestinationTenantId;
			foreach (string key in TenantLeavelDatabases.Keys)
			{
				saveChatMessageDBFileRequest.SrcId = key;
				string dBName = GetDBName(key);
				string text = PathExtension.Combine(TCGlobalCache.JobFolder, dBName);
				if (PlatformType == DataProviderType.Teams)
				{
					text = PathExtension.Combine(TCGlobalCache.JobFolder, CreateMD5Hash(key.Replace(":", "")) + ".db");
				}
				if (File.Exists(text))
				{
					saveChatMessageDBFileRequest.FileName = dBName;
					saveChatMessageDBFileRequest.Bytes = File.ReadAllBytes(text);
					SaveChatMessageDBFileDelegate(saveChatMessageDBFileRequest);
				}
				else
				{
					logger.Debug(text + " not exist");
				}
			}
		}

		internal static void DeleteSyncDetail(string key)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("@SourceId", key);
			ReportCenter.Instance.Database.DeleteAll<SyncDetailEntity>("WHERE SourceId = @SourceId", dictionary);
		}

		/// <summary>
		/// Copies the token's fields into a service request, with jobId sent as JobMappingId, and
		/// returns the service's reply as is.
		/// </summary>
		internal GetSyncTokenResponse GetSyncToken(SyncToken token, string jobId)
		{
			GetSyncTokenRequest getSyncTokenRequest = new GetSyncTokenRequest();
			getSyncTokenRequest.SrcId = token.SrcId;
			getSyncTokenRequest.SrcTenantId = token.SrcTenantId;
			getSyncTokenRequest.DestTenantId = token.DestTenantId;
			getSyncTokenRequest.ExpiresOn = token.ExpiresOn;
			getSyncTokenRequest.MappingIdentity = token.MappingIdentity;
			getSyncTokenRequest.JobMappingId = jobId;
			return GetSyncTokenDelegate(getSyncTokenRequest);
		}

		/// <summary>
		/// Runs under the shared dbLocker, so a refresh waits for any buffer write in progress. It
		/// asks for a token that expires now plus expiresTimeSpan; for example, a 5-minute span
		/// requests an expiry 5 minutes from now.
		/// </summary>
		protected TCRefreshLock RefreshLock(string id, TimeSpan expiresTimeSpan)
		{
			lock (dbLocker)
			{
				try
				{
					CopyRequestMessage m_Message = AveObjectUtility.ParseObject<CopyRequestMessage>(Resolver.Default.Resolve<MigrationMessage>().sassMassage);
					SyncToken syncToken = new SyncToken();
					syncToken.SrcId = id;
					syncToken.SrcTenantId = TCGlobalCache.SourceTenantId;
					syncToken.DestTenantId = TCGlobalCache.DestinationTenantId;
					syncToken.MappingIdentity = m_Message.MappingIdentity;
					syncToken.ExpiresOn = DateTimeOffset.UtcNow.Add(expiresTimeSpan);
					logger.Info("Get sync token:" + syncToken.JsonSerialize() + ".");
					GetSyncTokenResponse syncToken2 = GetSyncToken(syncToken, m_Message.JobId);
					if (syncToken2 != null)
					{
						// A reply with another MappingIdentity means a different mapping holds the
						// chat; the lock fails and carries the server's expiry.
						if (!m_Message.MappingIdentity.EqualsIgnoreCaseChat(syncToken2.MappingIdentity))
						{
							logger.Error("Id:" + id + " is take by other user token:" + syncToken2.JsonSerialize());
							return new TCRefreshLock(false, syncToken2.ExpiresOn);
						}
						logger.Info("Id:" + id + " refresh success, token:" + syncToken2.JsonSerialize());
						return new TCRefreshLock(true, syncToken2.ExpiresOn);
					}
					logger.Error("We can not get the sync info from server,id:{0}.", id);
					// With no reply or an exception the result is a failure carrying the locally
					// computed expiry, not a server value.
					return new TCRefreshLock(false, DateTimeOffset.UtcNow.Add(expiresTimeSpan));
				}
				catch (Exception ex)
				{
					logger.Error(string.Format("Update SyncToken failed, ID:{0}. Detail:{1}", id, ex));
					return new TCRefreshLock(false, DateTimeOffset.UtcNow.Add(expiresTimeSpan));
				}
			}
		}

		/// <summary>
		/// Hooked as LockManager's release-all handler. It writes buffered mappings, then for each
		/// id that still has a registered database it unregisters it, uploads the file, deletes the
		/// local copy, and finally releases every handled id in one request.
		/// </summary>
		protected virtual void ReleaseToken(IEnumerable<string> ids)
		{
			try
			{
				lock (dbLocker)
				{
					if (cachedRecord.Count > 0)
					{
						SaveOrUpdateMapping();
					}
				}
				CopyRequestMessage m_Message = AveObjectUtility.ParseObject<CopyRequestMessage>(Resolver.Default.Resolve<MigrationMessage>().sassMassage);
				SaveChatMessageDBFileRequest saveChatMessageDBFileRequest = new SaveChatMessageDBFileRequest();
				saveChatMessageDBFileRequest.SrcTenantId = TCGlobalCache.SourceTenantId;
				saveChatMessageDBFileRequest.DestTenantId = TCGlobalCache.DestinationTenantId;
				List<string> list = new List<string>();
				foreach (string id in ids)
				{
					// Removing first means an id is handled once; ids that were never loaded or
					// were already released are skipped.
					TenantLeavelDatabases.TryRemove(id, out DatabaseHelper value);
					if (value == null)
					{
						continue;
					}
					list.Add(id);
					saveChatMessageDBFileRequest.SrcId = id;
					string dBName = GetDBName(saveChatMessageDBFileRequest.SrcId);
					saveChatMessageDBFileRequest.FileName = dBName;
					string text = PathExtension.Combine(TCGlobalCache.JobFolder, dBName);
					if (PlatformType == DataProviderType.Teams)
					{
						text = PathExtension.Combine(TCGlobalCache.JobFolder, CreateMD5Hash(saveChatMessageDBFileRequest.SrcId.Replace(":", "")) + ".db");
					}
					// There is no existence check here, so a missing file throws into the catch
					// below; that stops the loop and skips the release request, while the ids
					// already removed stay removed.
					saveChatMessageDBFileRequest.Bytes = File.ReadAllBytes(text);
					SaveChatMessageDBFileDelegate(saveChatMessageDBFileRequest);
					logger.Debug("End send the message db to server,path:{0}.", text);
					logger.Debug("Delete the db file " + text);
					File.Delete(text);
				}
				if (list.Count > 0)
				{
					ReleaseTokenRequest releaseTokenRequest = new ReleaseTokenRequest();
					releaseTokenRequest.SrcTenantId = TCGlobalCache.SourceTenantId;
					releaseTokenRequest.DestTenantId = TCGlobalCache.DestinationTenantId;
					releaseTokenRequest.ids = list;
					releaseTokenRequest.JobMappingId = m_Message.JobId;
					ReleaseTokenDelegate(releaseTokenRequest);
				}
			}
			catch (Exception ex)
			{
				logger.Error($"Failed to release SyncToken Detail:{ex}");
			}
		}

		/// <summary>
		/// Gives the local file name of Teams chat databases; the hashing itself is done by
		/// HashCodeHelper.ToMD5HashCode.
		/// </summary>
		public static string CreateMD5Hash(string input)
		{
			return HashCodeHelper.ToMD5HashCode(input);
		}
	}
}
