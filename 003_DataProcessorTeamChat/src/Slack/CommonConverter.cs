/*
 * Pass-through helpers that hand one value, or two values, to an IConvert implementation and
 * return its output, so a caller can write source.Convert(converter). The class also holds shared
 * sender-header HTML templates and process-wide date format and time zone settings.
 */
using System;

namespace Data.Processor.TeamChat.Slack
{
    public static class CommonConverter
    {
        public static T2 Convert<T1, T2>(this T1 source, IConvert<T1, T2> converter)
        {
            return converter.Convert(source);
        }

        /// <summary>
        /// Unlike the one-source overload, this is not an extension method, so it is called as
        /// CommonConverter.Convert(a, b, converter).
        /// </summary>
        public static T3 Convert<T1, T2, T3>(T1 source, T2 source2, IConvert<T1, T2, T3> converter)
        {
            return converter.Convert(source, source2);
        }
        public static string MessageHeader = @"<div class=""sender"" style=""font-size: 1.2rem;""><b>{User}</b><span style=""margin-left: 1rem;"">{SendTime}</span></div>";
        public static string MessageHeaderWithEditTime = @"<div class=""sender"" style=""font-size: 1.2rem;""><b>{User}</b><span style=""margin-left: 1rem;"">{SendTime}</span><span title=""Edited {EditTime}"" style=""margin-left:1em;font-size:1.2rem;"">Edited</span></div>";
        /// <summary>
        /// Both settings start as null and stay null until something assigns them.
        /// </summary>
        public static string DateTimeFormat { get; set; }
        public static TimeZoneInfo TimeZone { get; set; }
    }
}
