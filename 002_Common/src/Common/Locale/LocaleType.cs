/*
 * Holds one text key and writes it as the plain text content of its XML element; GetSchema returns
 * null.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Common.Locale
{
	public partial class LocaleType : IXmlSerializable
	{
		public string Key { get; set; }

		public XmlSchema GetSchema() {
			return null;
		}

		public void ReadXml(XmlReader reader) {
			// Reads the element's text and moves the reader past the element's end.
			Key = reader.ReadElementContentAsString();
		}

		public void WriteXml(XmlWriter writer) {
			writer.WriteString(Key);
		}
	}
}
