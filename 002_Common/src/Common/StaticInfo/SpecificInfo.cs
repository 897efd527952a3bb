using System;
using System.IO;
using System.Xml.Serialization;
using Common.NLog;
using Common.Utility;
using MessagePack;
using UnityEngine;

namespace Common.StaticInfo
{
    /// <summary>
    /// A table that is one object. A failed load keeps the object loaded before.
    /// </summary>
    public class SpecificInfo<T> : ISpecificInfo
    {
        private readonly string _path;
        private T _info;

        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        public SpecificInfo(string path)
        {
            _path = path;
        }

        public T Get()
        {
            return _info;
        }

        public void Init(string resourcePath, bool isBinary = false, bool isReload = false)
        {
            string filePath = resourcePath + _path;
            bool isFail = false;

            _logger.Debug($"Init: {typeof(T).Name} path : {filePath}, isBinary : {isBinary}, isReload : {isReload}");

            try
            {
                _info = isBinary ? LoadBinary(filePath) : Load(filePath);
            }
            catch (FileNotFoundException e)
            {
                isFail = true;
                _logger.Fatal($"Resource not found : {filePath}. Message : {e.Message}");
            }
            catch (NullReferenceException e)
            {
                isFail = true;
                _logger.Fatal(e.Message);
            }

            if (isFail)
            {
                throw new ResourceLoadFailedException(filePath);
            }
        }

        private static T Load(string filePath)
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

        private static T LoadBinary(string filePath)
        {
            filePath = filePath.Replace(".xml", ".bytes");
            filePath = filePath.Replace(".json", ".bytes");

            TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
            return MessagePackSerializer.Deserialize<T>(text.bytes);
        }
    }
}
