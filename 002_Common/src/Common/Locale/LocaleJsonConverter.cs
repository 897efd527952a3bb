/*
 * Lets Newtonsoft.Json store a LocaleType as its Key string and rebuild it from that string.
 */
using System;
using Newtonsoft.Json;

namespace Common.Locale
{
    /// <summary>
    /// Reads and writes a LocaleType as its key string.
    /// </summary>
    public class LocaleJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(LocaleType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // A JSON null gives null instead of a LocaleType.
                return null;
            }

            // A non-string token, such as a number, makes this cast throw InvalidCastException.
            return new LocaleType((string)reader.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((LocaleType)value).Key);
        }
    }
}
