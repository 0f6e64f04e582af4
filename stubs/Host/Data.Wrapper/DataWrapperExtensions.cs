// Stand-in for the wrapper core's extension methods (Data.Wrapper extensions on strings, objects, exceptions and enums) and its AveJsonConvert.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Reflection;
using Data.Processor.Plugin;
using Data.Wrapper.Resource;
using Newtonsoft.Json;
using RalmeNo.GCommon.Utility;

namespace Data.Wrapper
{
    public static class DataWrapperExtensions
    {
        public static T Clone<T>(this object value)
        {
            if (value == null)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        public static T ToObject<T>(this object value)
        {
            return AveObjectUtility.ConvertObject<T>(value);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> values)
        {
            return values == null || !values.Any();
        }

        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> values)
        {
            return values != null && values.Any();
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool EndWithIgnoreCase(this string value, string other)
        {
            return value != null && other != null && value.EndsWith(other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsUri(this string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static bool ContainsIgnoreCase(this string value, string other)
        {
            if (value == null || other == null)
            {
                return false;
            }
            return value.IndexOf(other, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static DateTime ToUniversalTime(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.MinValue;
            }
            long ticks;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
            {
                return new DateTime(ticks, DateTimeKind.Utc);
            }
            return DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).UtcDateTime;
        }

        public static OperationResponse<T> GetOperationResponse<T, TErrorCode>(this Exception exception, T item)
        {
            OperationResponseException responseException = exception as OperationResponseException;
            if (responseException != null && responseException.Response != null && responseException.Response.Error != null)
            {
                return new OperationResponse<T>(item, responseException.Response.Error);
            }
            ErrorCodeCenter error = new ErrorCodeCenter(ErrorCodeCenter.UnexpectedError.Code, exception?.Message ?? ErrorCodeCenter.UnexpectedError.Comment, ErrorCodeCenter.UnexpectedError.CommentKey);
            return new OperationResponse<T>(item, error);
        }

        public static TableAttribute GetTableAttribute(this Type type)
        {
            return type.GetCustomAttribute<TableAttribute>(true) ?? new TableAttribute(type.Name);
        }

        public static string GetResource(this string commentKey, string[] commentArgs, string fallbackComment, CultureInfo cultureInfo)
        {
            string text = Resources.GetString(commentKey, cultureInfo) ?? fallbackComment ?? commentKey;
            if (text == null || commentArgs == null || commentArgs.Length == 0)
            {
                return text;
            }
            try
            {
                return string.Format(cultureInfo ?? CultureInfo.InvariantCulture, text, commentArgs);
            }
            catch (FormatException)
            {
                return text;
            }
        }

        public static string GetResource(this ActionType actionType, CultureInfo cultureInfo)
        {
            return Resources.GetString("ActionType_" + actionType, cultureInfo) ?? actionType.ToString();
        }

        public static string GetResource(this SyncStatus syncStatus, CultureInfo cultureInfo)
        {
            return Resources.GetString("SyncStatus_" + syncStatus, cultureInfo) ?? syncStatus.ToString();
        }
    }

    public static class AveJsonConvert
    {
        public static T Deserialize<T>(object value)
        {
            return AveObjectUtility.ConvertObject<T>(value);
        }
    }
}
