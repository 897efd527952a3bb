/*
 * Maps ids to audio paths and reads and writes its own XML, so each entry is one Audio element
 * with an Id attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Common.StaticData
{
    /// <summary>
    /// Audio paths by id, read from XML as one Audio element per id: &lt;Audio Id="1"&gt;path&lt;/Audio&gt;.
    /// </summary>
    [Serializable]
    public class IdAudioCollection<T> : IXmlSerializable
    {
        public Dictionary<T, string> Dic = new Dictionary<T, string>();

        /// <summary>
        /// Null when the id has no audio.
        /// </summary>
        public string Get(T id)
        {
            string path;
            return Dic.TryGetValue(id, out path) ? path : null;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            bool isEmpty = reader.IsEmptyElement;
            // ReadStartElement consumes a self-closing element whole. An empty one must therefore
            // return here, because ReadEndElement would find no end tag.
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }

            // MoveToContent skips whitespace and comments. The loop stops at the parent's end tag,
            // and child element names are not checked.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                // The Id text is converted to T, for example "1" to int 1. A missing Id gives
                // null, which cannot convert to a value type.
                var id = (T)Convert.ChangeType(reader.GetAttribute("Id"), typeof(T));
                // A repeated Id overwrites the earlier path. Reading the content also moves the
                // reader past the element.
                Dic[id] = reader.ReadElementContentAsString();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var pair in Dic)
            {
                writer.WriteStartElement("Audio");
                writer.WriteAttributeString("Id", pair.Key.ToString());
                writer.WriteString(pair.Value);
                writer.WriteEndElement();
            }
        }
    }
}
