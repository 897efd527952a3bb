using System;
using System.IO;
using System.Xml.Serialization;
using Common.Utility;
using MessagePack;
using UnityEngine;

namespace Common.StaticInfo
{
    /// <summary>
    /// Reads the files of StaticInfo and SpecificInfo: XML or JSON text, or MessagePack from the
    /// .bytes file of the same name.
    /// </summary>
    internal static class StaticFile
    {
        /// <summary>
        /// A missing file, or one read as null, fails as ResourceLoadFailedException.
        /// </summary>
        public static void Load(Common.NLog.Logger logger, string filePath, Action load)
        {
            bool isFail = false;

            try
            {
                load();
            }
            catch (FileNotFoundException e)
            {
                isFail = true;
                logger.Fatal($"Resource not found : {filePath}. Message : {e.Message}");
            }
            catch (NullReferenceException e)
            {
                isFail = true;
                logger.Fatal(e.Message);
            }

            if (isFail)
            {
                throw new ResourceLoadFailedException(filePath);
            }
        }

        public static T Read<T>(string filePath)
        {
            TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
            if (filePath.EndsWith(".xml"))
            {
                using (var reader = new StringReader(text.text))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(text.text);
        }

        public static T ReadBinary<T>(string filePath)
        {
            filePath = filePath.Replace(".xml", ".bytes");
            filePath = filePath.Replace(".json", ".bytes");

            TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
            return MessagePackSerializer.Deserialize<T>(text.bytes);
        }
    }
}
