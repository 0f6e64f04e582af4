// Stands in for RalmeNo.GCommon.Utility's string conversion extension: a string as an Int32, 0 when it is no number.
using System.Globalization;

namespace RalmeNo.GCommon.Utility
{
    public static class StringExtension
    {
        public static int ToInt32(this string value)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
        }
    }
}
