/*
 * Holds a locale table key and gets its text by passing itself to the LocaleManager singleton; it
 * is declared for JSON conversion through LocaleJsonConverter and for XML serialization.
 */
using System;

//Locale 테이블의 키를 string 대신 채워주는 타입
namespace Common.Locale
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Common.Locale;
    using Newtonsoft.Json;

    [Serializable]
    [JsonConverter(typeof(LocaleJsonConverter))]
    public partial class LocaleType : IXmlSerializable
    {
        public LocaleType()
        {
            // Starts with an empty key rather than null.
            Key = string.Empty;
        }

        public LocaleType(string key)
        {
            Key = key;
        }

        public string GetValue()
        {
            return LocaleManager.Instance.Get(this);
        }
    }
}
