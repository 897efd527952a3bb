using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Common.Locale
{
	[Serializable]
	[JsonConverter(typeof(LocaleJsonConverter))]
	public partial class LocaleType : IXmlSerializable
	{
		public LocaleType() {
			// Key starts empty, not null.
			Key = string.Empty;
		}

		public LocaleType(string key) {
			Key = key;
		}

		/// <summary>
		/// Resolves the display text on each call through LocaleManager.Instance.
		/// </summary>
		public string GetValue() {
			return LocaleManager.Instance.Get(this);
		}
	}
}
