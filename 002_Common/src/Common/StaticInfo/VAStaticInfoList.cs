/*
 * Loads a string-keyed table by parsing a text resource as XML whose root element name is given
 * per instance, replacing the base class's text read.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common.StaticData;
using Common.Utility;
using UnityEngine;

namespace Common.StaticInfo
{
    /// <summary>
    /// An effect list keyed by name, read from XML whose root element is rootName.
    /// </summary>
    public class VAStaticInfoList<T> : StaticInfo<string, T> where T : IStaticData<string>
    {
        private readonly string _rootName;

        public VAStaticInfoList(string path, string rootName) : base(path)
        {
            _rootName = rootName;
        }

        protected override List<T> Load(string filePath)
        {
            TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
            using (var reader = new StringReader(text.text))
            {
                // No file extension is checked here, so every non-binary Init parses the resource
                // as XML. Binary loads still use the inherited LoadBinary.
                return (List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute(_rootName)).Deserialize(reader);
            }
        }
    }
}
