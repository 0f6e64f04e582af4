/*
 * Holds a message's sender and times and formats them into a header template from CommonConverter.
 * The template with an edit-time slot is chosen only when an edit time is set.
 */
using System;
using Data.Wrapper.SlackChat;
using Util.SlackOfflineAPI;

namespace Data.Processor.TeamChat.Slack
{
    public class Header
    {
        private const string timeformat = "";

        public string User { get; set; }

        public DateTime SendTime { get; set; }

        public DateTime? EditedTime { get; set; }

        public Header(string user, DateTime sendTime, DateTime? editTime = null)
        {
            User = user;
            SendTime = sendTime;
            EditedTime = editTime;
        }

        public override string ToString()
        {
            // Placeholders are filled by plain string replacement, and both times use the shared
            // time zone and format. With no edit time, replacing with null deletes the {EditTime}
            // placeholder, and a null User likewise removes {User}.
            return (EditedTime.HasValue
                ? CommonConverter.MessageHeaderWithEditTime
                : CommonConverter.MessageHeader)
                .Replace("{User}", this.User)
                .Replace("{SendTime}",this.SendTime.ToString(CommonConverter.TimeZone, CommonConverter.DateTimeFormat))
                .Replace("{EditTime}", EditedTime.HasValue? EditedTime.Value.ToString(CommonConverter.TimeZone, CommonConverter.DateTimeFormat) : null);
        }
    }
}
