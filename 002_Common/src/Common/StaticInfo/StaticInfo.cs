using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common.NLog;
using Common.StaticData;
using Common.Utility;
using Common.Utility.Serializer;
using MessagePack;
using UnityEngine;

namespace Common.StaticInfo
{
    public class StaticInfo<TKey, T> : IStaticInfo where T : IStaticData<TKey>
    {
        private readonly string _path;
        protected Dictionary<TKey, T> Infos = new Dictionary<TKey, T>();

        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        public StaticInfo(string path)
        {
            _path = path;
        }

        public T Get(TKey key)
        {
            if (Infos.ContainsKey(key) == false)
            {
                throw new StaticInfoNotFoundException<T>(String.Format("Key : {0}", key));
            }

            return Infos[key];
        }

        public bool Exist(TKey key)
        {
            return Infos.ContainsKey(key);
        }

        public T this[TKey key]
        {
            get { return Get(key); }
        }

        public Dictionary<TKey, T>.ValueCollection GetList()
        {
            return Infos.Values;
        }

        public int Count()
        {
            return Infos.Count;
        }

        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false)
        {
            string filePath = resourcePath + _path;
            bool isFail = false;

            _logger.Debug($"Init: {typeof(T).Name} path : {filePath}, isBinary : {isBinary}, truncate : {truncate}, isReload : {isReload}");

            if (truncate)
            {
                Infos.Clear();
            }

            try
            {
                var infoList = isBinary ? LoadBinary(filePath) : Load(filePath);
                if (infoList != null)
                {
                    Add(infoList, isReload);
                }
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

        protected virtual List<T> Load(string filePath)
        {
            TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
            if (filePath.EndsWith(".xml"))
            {
                using (var reader = new StringReader(text.text))
                {
                    return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
                }
            }

            return Newtonsoft.Json.JsonConvert.DeserializeObject<ListWrapper<T>>(text.text)?.items;
        }

        protected virtual List<T> LoadBinary(string filePath)
        {
            filePath = filePath.Replace(".xml", ".bytes");
            filePath = filePath.Replace(".json", ".bytes");

            TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
            return MessagePackSerializer.Deserialize<List<T>>(text.bytes);
        }

        private void Add(List<T> infoList, bool isReload)
        {
            foreach (var info in infoList)
            {
                if (isReload)
                {
                    Infos[info.Key] = info;
                    continue;
                }

                if (Infos.ContainsKey(info.Key))
                {
                    throw new Exception($"Already key {info.Key} is exist, Type : {typeof(T).Name}");
                }

                Infos.Add(info.Key, info);
            }
        }
    }
}
