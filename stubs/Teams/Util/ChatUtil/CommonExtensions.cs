// Stands in for the Util.ChatUtil serialization, file-name and time-format extensions used by the report center and report models.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Util.ChatUtil
{
    public static class CommonExtensions
    {
        public static string JsonSerialize(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T JsonDeserialize<T>(this string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        public static string IllegalCharReplace(this string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '#', '%' }).ToArray();
            return new string(name.Select(character => invalid.Contains(character) ? '_' : character).ToArray());
        }

        public static string ToDateTimeString(this DateTime time, int offsetMinutes)
        {
            DateTime utc = time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : DateTime.SpecifyKind(time, DateTimeKind.Utc);
            return utc.AddMinutes(offsetMinutes).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
