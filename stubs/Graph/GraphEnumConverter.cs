// Stand-in for the Graph client's enum serialization: writes an enum as Graph's camelCase name (the first declared of its aliases) and reads any alias, case-insensitive.
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace Util.Graph
{
    public class GraphEnumConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            var field = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .OrderBy(candidate => candidate.MetadataToken)
                .FirstOrDefault(candidate => candidate.GetValue(null).Equals(value));
            if (field == null)
            {
                writer.WriteValue(Convert.ToInt64(value));
                return;
            }
            writer.WriteValue(char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.Null)
            {
                return enumType == objectType ? Activator.CreateInstance(enumType) : null;
            }
            if (reader.TokenType == JsonToken.Integer)
            {
                return Enum.ToObject(enumType, Convert.ToInt64(reader.Value));
            }
            var text = reader.Value?.ToString();
            if (Enum.TryParse(enumType, text, true, out object result))
            {
                return result;
            }
            throw new JsonSerializationException($"Value '{text}' is not defined in enum {enumType.Name}.");
        }
    }
}
