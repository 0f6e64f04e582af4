// Stand-in for the common object helpers (RalmeNo.GCommon.Utility.AveObjectUtility).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalmeNo.GCommon.Utility
{
    public static class AveObjectUtility
    {
        public static T ParseObject<T>(this object value)
        {
            return ConvertObject<T>(value);
        }

        // A type check: callers ask "is this a T?" (SlackMarkdown picks its StyleRule among the rules this way).
        public static bool TryParseObject<T>(this object value, out T result)
        {
            result = value is T typed ? typed : default(T);
            return value is T;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null)
            {
                return;
            }
            foreach (T item in source)
            {
                action(item);
            }
        }

        public static T ConvertObject<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            if (value is JToken)
            {
                return ((JToken)value).ToObject<T>();
            }
            string text = value as string;
            if (text != null && typeof(T) != typeof(string))
            {
                return JsonConvert.DeserializeObject<T>(text);
            }
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }
    }
}
