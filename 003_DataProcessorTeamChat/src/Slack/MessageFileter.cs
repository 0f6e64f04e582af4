using RalmeNo.GCommon;
using System;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// The filter for slack message
    /// </summary>
    public class MessageFileter
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static AveLogger _logger = AveLogger.GetInstance(typeof(MessageFileter));

        /// <summary>
        /// The conversation history record time:
        /// </summary>
        private string recordTimeTicks;

        /// <summary>
        /// Both checks always run, and either one is enough to skip the message.
        /// </summary>
        public bool FilterMessage(MessageBase msg, bool isReply)
        {
            bool filtered = FilterMessageBase(msg);
            if(AlreadyMigrated(msg, isReply))
            {
                _logger.Debug("Message Skip. The message was migrated.");
                filtered = true;
            }
            return filtered;
        }

        public bool FilterMessageBase(MessageBase msg)
        {
            bool filtered = false;

            // The cutoff starts at DateTime.MinValue and is raised to the recorded time, so the
            // later of the two is used.
            DateTime timeTicks = new DateTime();

            string recordtimeticks = GetPostEndTime();
            // Ticks are read as UTC. A value that is not numeric makes long.Parse throw.
            DateTime recordtime = new DateTime(long.Parse(recordtimeticks), DateTimeKind.Utc);
            if (timeTicks < recordtime)
            {
                timeTicks = recordtime;
            }

            // A message older than the cutoff is skipped unless it was edited after the cutoff.
            if (msg.Time < timeTicks)
            {
                bool edited = false;
                if (msg.Editor != null && msg.Editor?.EditedTime > timeTicks)
                {
                    edited = true;
                }

                if (!edited)
                {
                    _logger.Debug("Message Skip. The message is filtered out by StartTime.");
                    filtered = true;
                }
            }
            return filtered;
        }

        /// <summary>
        /// When the conversation records no data or message iterim do this filter.
        /// </summary>
        public bool ClassicFilterMessage(bool previousMsgFailed, MessageBase msg, bool isReply, DateTime dbMaxTime)
        {
            bool filtered = false;

            // previousMsgFailed overrides the result of FilterMessage.
            filtered = FilterMessage(msg, isReply);

            //message iterim case, if the current message is failed all its replies shoud be skip.
            if (previousMsgFailed)
            {
                _logger.Debug("Message Skip. Previous message was failed.");
                filtered = true;
            }

            //In case the process broke after part of messages migrated,and some messages edited.
            if (!filtered)
            {
                // Only edited messages whose edit is older than dbMaxTime are skipped here.
                // Unedited messages always pass this check.
                if (msg.Editor != null && msg.Editor.EditedTime < dbMaxTime)
                {
                    _logger.Debug(string.Format("Current message is filter out by the dbMaxTime:{0}: MessageTime: {1}, Edited Time: {2}", dbMaxTime, msg.Time, msg.Editor?.EditedTime));
                    filtered = true;
                }

            }

            return filtered;
        }

        private bool AlreadyMigrated(MessageBase msg, bool isReply)
        {
            return false;


        }

        /// <summary>
        /// Get the last end time from the record.
        /// </summary>
        private string GetPostEndTime()
        {
            try
            {

                if (this.recordTimeTicks != null)
                {
                    return this.recordTimeTicks;
                }

                _logger.Debug("ConversationHistory record time ticks:" + this.recordTimeTicks);
                // Reached only when no record time is set. "0" gives a cutoff of tick 0, so no
                // message is older than it.
                return this.recordTimeTicks ?? "0";
            }
            catch (Exception ex)
            {
                _logger.Debug(string.Format("Get ConversationHistoryRecordTime Failed,ex:{0}", ex));

                return "0";
            }
        }
    }
}
