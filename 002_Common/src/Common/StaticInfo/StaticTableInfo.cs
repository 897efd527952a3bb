/*
 * Loads one table file into a dictionary of rows keyed by each row's own Key, and serves lookups
 * that throw when a key is absent. Init chooses the JSON or MessagePack reader. It turns a missing
 * file or a null-reference failure into ResourceLoadFailedException, while other errors pass
 * through unchanged. Both readers follow the same rules: truncate clears the table first, isReload
 * keeps existing objects and calls Replace on the new row, and otherwise a repeated key throws.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.NLog;
using System;
using MessagePack;
using Common.Utility;
using Common.Utility.Serializer;
using UnityEngine;

namespace Common.StaticInfo
{
    public class StaticTableInfo<T1,T2> : IStaticTableInfo where T2 : ITableData<T1>, new()
    {
        private readonly string _path;
        protected Dictionary<T1, T2> Infos = new Dictionary<T1, T2>();

        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        
        public StaticTableInfo(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Get and the indexer behave the same way: a missing key throws
        /// StaticInfoNotFoundException, which logs itself as fatal.
        /// </summary>
        public T2 Get(T1 key)
        {
            if (Infos.ContainsKey(key) == false)
            {
                throw new StaticInfoNotFoundException<T2>(String.Format("Key : {0}", key));
            }

            return Infos[key];
        }

        public bool IsExist(T1 key)
        {
            return Infos.ContainsKey(key);
        }
        
        public T2 this[T1 key]
        {
            get
            {
                if (Infos.ContainsKey(key) == false)
                {
                    throw new StaticInfoNotFoundException<T2>(String.Format("Key : {0}", key));
                }

                return Infos[key];
            }
        }

        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false)
        {
            // Plain concatenation, so resourcePath must end with a path separator.
            string filePath = resourcePath + _path;
            bool isFail = false;
            
            _logger.Debug($"Init: {typeof(T2).Name} path : {filePath}, isBinary : {isBinary}, truncate : {truncate}, isReload : {isReload}");

            try
            {
                if (isBinary)
                {
                    InitFromBinary(filePath, truncate, isReload);
                }
                else
                {
                    InitFromJson(filePath, truncate, isReload);
                }

            }
            catch (System.IO.FileNotFoundException e)
            {
                // Caught failures are flagged, logged, and rethrown after the try as
                // ResourceLoadFailedException carrying the file path. A duplicate-key Exception or
                // a JSON parse error is not caught here and reaches the caller unchanged.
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

        public void InitFromJson(string filePath, bool truncate = true, bool isReload = false)
        {
            // With truncate false, new rows merge into the loaded ones, and a key already present
            // throws unless isReload is set.
            if (truncate)
            {
                Infos.Clear();
            }

            ListWrapper<T2> infoList = null;
            
            try
            {
                // A null asset makes text.text throw NullReferenceException, which is rethrown so
                // Init can report the path.
                TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
                using (var reader = new System.IO.StringReader(text.text))
                {
                    infoList = Newtonsoft.Json.JsonConvert.DeserializeObject<ListWrapper<T2>>(reader.ReadToEnd());
                }
            }
            catch (NullReferenceException)
            {
                throw;
            }

            if (infoList != null)
            {
                foreach (var info in infoList.items)
                {
                    // On reload, an existing key keeps its stored object in the dictionary, so
                    // references callers already hold still point to it; the new row's Replace
                    // receives that object. Unknown keys are added.
                    if (isReload)
                    {
                        if (Infos.ContainsKey(info.Key))
                        {
                            info.Replace(Infos[info.Key]);
                        }
                        else
                        {
                            Infos.Add(info.Key, info);
                        }
                    }
                    else
                    {
                        // Outside reload, a repeated key, whether from an earlier load or
                        // appearing twice in this file, aborts the load with the earlier rows
                        // already added.
                        if(Infos.ContainsKey(info.Key))
                        {
                            throw new Exception($"Already key {info.Key} is exist, Type : {typeof(T2).Name}");
                        }

                        Infos.Add(info.Key, info);
                    }
                }
            }
        }

        /// <summary>
        ///     path 확장자는 숨겨져 있을 수 있기 때문에 처리한다.
        /// </summary>
        public void InitFromBinary(string filePath, bool truncate = true, bool isReload = false)
        {
            // Swaps the extension for the binary one, so SkillTableInfo.json becomes
            // SkillTableInfo.bytes. The binary file holds a bare list rather than the JSON wrapper
            // with items.
            filePath = filePath.Replace(".xml", ".bytes");
            filePath = filePath.Replace(".json", ".bytes");

            if (truncate)
            {
                Infos.Clear();
            }
            
            List<T2> infoList = null;
            try
            {
                TextAsset text = FileUtil.LoadResource<TextAsset>(filePath);
                infoList = MessagePackSerializer.Deserialize<List<T2>>(text.bytes);
            }
            catch (NullReferenceException)
            {
                throw;
            }
            
            // The merge rules are the same as in InitFromJson.
            if (infoList != null)
            {
                foreach (var info in infoList)
                {
                    if (isReload)
                    {
                        if (Infos.ContainsKey(info.Key))
                        {
                            info.Replace(Infos[info.Key]);
                        }
                        else
                        {
                            Infos.Add(info.Key, info);
                        }
                    }
                    else
                    {
                        if(Infos.ContainsKey(info.Key))
                        {
                            throw new Exception($"Already key {info.Key} is exist, Type : {typeof(T2).Name}");
                        }

                        Infos.Add(info.Key, info);
                    }
                }
            }
        }
    }
}
