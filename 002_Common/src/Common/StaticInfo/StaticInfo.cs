/*
 * Holds a table of records keyed by their Key, read from one data file. Init joins the resource
 * path to the table's own path and clears the table unless truncate is false. It then hands
 * StaticFile.Load a callback that reads the file, as binary or as text, and adds its records. Get
 * throws on a missing key, while the indexer gives default(T). Subclasses can replace how the text
 * is read.
 */
using System;
using System.Collections.Generic;
using Common.NLog;
using Common.StaticData;
using Common.Utility.Serializer;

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
            get { return Exist(key) ? Infos[key] : default(T); }
        }

        /// <summary>
        /// This is the dictionary's live value collection, so it follows later loads. Enumerating
        /// it while Init adds records throws InvalidOperationException.
        /// </summary>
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

            _logger.Debug($"Init: {typeof(T).Name} path : {filePath}, isBinary : {isBinary}, truncate : {truncate}, isReload : {isReload}");

            // With truncate false the old records stay, so a second Init without isReload throws
            // in Add on any key it repeats.
            if (truncate)
            {
                Infos.Clear();
            }

            StaticFile.Load(_logger, filePath, () =>
            {
                var infoList = isBinary ? LoadBinary(filePath) : Load(filePath);
                if (infoList != null)
                {
                    Add(infoList, isReload);
                }
            });
        }

        protected virtual List<T> Load(string filePath)
        {
            // Only paths ending in ".xml" (compared with case) are read as a bare list. Any other
            // path is read as an object whose items field holds the list. A null object gives
            // null, which Init skips.
            return filePath.EndsWith(".xml") ? StaticFile.Read<List<T>>(filePath) : StaticFile.Read<ListWrapper<T>>(filePath)?.items;
        }

        protected virtual List<T> LoadBinary(string filePath)
        {
            return StaticFile.ReadBinary<List<T>>(filePath);
        }

        private void Add(List<T> infoList, bool isReload)
        {
            foreach (var info in infoList)
            {
                // Reload overwrites by key. Without it, records keyed A, B, A add A and B and then
                // throw at the second A, with A and B kept.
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
