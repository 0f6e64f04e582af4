// Stands in for Data.Wrapper.Teams.LockManager, ChatLock and TCRefreshLock: per-chat sync-token locks handed out by the report center's callbacks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Data.Wrapper.Teams
{
    public class TCRefreshLock
    {
        public TCRefreshLock(bool isRefreshSucceed, DateTimeOffset expiresOn)
        {
            IsRefreshSucceed = isRefreshSucceed;
            ExpiresOn = expiresOn;
        }

        public bool IsRefreshSucceed { get; }

        public DateTimeOffset ExpiresOn { get; }
    }

    public class ChatLock
    {
        public static TimeSpan ExpiresTimeSpan = TimeSpan.FromHours(2);

        private readonly Func<string, TimeSpan, TCRefreshLock> refresh;

        public ChatLock()
        {
        }

        public ChatLock(Func<string, TimeSpan, TCRefreshLock> refresh, string chatId, DateTimeOffset expiresOn)
        {
            this.refresh = refresh;
            ChatId = chatId;
            ExpiresOn = expiresOn;
            IsLocked = true;
        }

        public string ChatId { get; }

        public bool IsLocked { get; private set; }

        public DateTimeOffset ExpiresOn { get; private set; }

        public bool EnsureLocked()
        {
            if (IsLocked && refresh != null && ExpiresOn - DateTimeOffset.UtcNow < TimeSpan.FromMinutes(10))
            {
                TCRefreshLock renewed = refresh(ChatId, ExpiresTimeSpan);
                IsLocked = renewed.IsRefreshSucceed;
                ExpiresOn = renewed.ExpiresOn;
            }
            return IsLocked;
        }
    }

    public class LockManager : TMSingleBase<LockManager>
    {
        private readonly ConcurrentDictionary<string, ChatLock> locks = new ConcurrentDictionary<string, ChatLock>(StringComparer.OrdinalIgnoreCase);

        public Func<string, ChatLock> GetChatLockHandler { get; set; }

        public Action<string> GetChatHistoryInfoHandler { get; set; }

        public Action<IEnumerable<string>> ReleaseAllTokenDelegate { get; set; }

        public bool IsNewLogic { get; set; } = true;

        public bool TryLock(string chatId)
        {
            if (locks.TryGetValue(chatId, out ChatLock existing))
            {
                return existing.EnsureLocked();
            }
            ChatLock chatLock = GetChatLockHandler == null ? new ChatLock(null, chatId, DateTimeOffset.UtcNow.Add(ChatLock.ExpiresTimeSpan)) : GetChatLockHandler(chatId);
            if (!chatLock.IsLocked)
            {
                return false;
            }
            locks[chatId] = chatLock;
            GetChatHistoryInfoHandler?.Invoke(chatId);
            return true;
        }

        public void ReleaseLock(string id)
        {
            if (locks.TryRemove(id, out _))
            {
                ReleaseAllTokenDelegate?.Invoke(new List<string> { id });
            }
        }

        public void ReleaseAll()
        {
            List<string> ids = locks.Keys.ToList();
            locks.Clear();
            if (ids.Count > 0)
            {
                ReleaseAllTokenDelegate?.Invoke(ids);
            }
        }
    }
}
