/*
 * Describes a set of bundle files as a list of items, each with a name, byte size and hash, read
 * from and written to a JSON array. Items are equal only when all three fields match, and that
 * equality drives Subtract and both Remove methods, so a changed size or hash makes an item count
 * as different. Duplicate items are allowed in the list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Newtonsoft.Json;

namespace Bundle
{
    using UnityEngine;

    public class Manifest
    {
        public class Item
        {
            public string Name;
            public long Size;
            public string Hash;

            public override bool Equals(object obj)
            {
                var item = obj as Item;
                if (item == null)
                {
                    return false;
                }

                // All three fields must match, so two entries with the same name but a different
                // hash are different items.
                return item.Name == Name && item.Size == Size && item.Hash == Hash;
            }

            public override int GetHashCode()
            {
                var hashCode = -1367729276;
                // Mixes the same three fields Equals compares, so equal items give equal hash
                // codes as Except requires.
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
                hashCode = hashCode * -1521134295 + Size.GetHashCode();
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Hash);
                return hashCode;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        public List<Item> Items { get; private set; } = new List<Item>();

        /// <summary>
        /// Recomputed from the list on every read; an empty manifest gives 0.
        /// </summary>
        public long TotalSize => Items.Sum(i => i.Size);

        public static Manifest FromJson(string text)
        {
            var manifest = new Manifest();
            // Null text yields an empty manifest; otherwise the JSON must be an array of items.
            if (text == null)
            {
                return manifest;
            }
            var jtr = new JsonTextReader(new StringReader(text));
            JsonSerializer serializer = new JsonSerializer();
            manifest.AddRange(serializer.Deserialize<List<Item>>(jtr));
            
            return manifest;
        }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(Items, Formatting.Indented);
        }

        public void Add(Item item)
        {
            Items.Add(item);
        }

        public void AddRange(IEnumerable<Item> items)
        {
            Items.AddRange(items);
        }

        /// <summary>
        /// Removes only the first equal item; an item not in the list is ignored.
        /// </summary>
        public void Remove(Item item)
        {
            Items.Remove(item);
        }

        public void Remove(IEnumerable<Item> removeItems)
        {
            foreach (var item in removeItems)
            {
                Items.Remove(item);
            }
        }

        /// <summary>
        /// Items here with no equal in the other manifest; Except also collapses duplicates, e.g.
        /// {A, A, B} minus {B} gives {A}.
        /// </summary>
        public Manifest Subtract(Manifest manifest)
        {
            var subtracted = new Manifest();
            subtracted.AddRange(Items.Except(manifest.Items));
            return subtracted;
        }

        /// <summary>
        /// Creates the parent folder if needed and writes the same indented JSON as ToJsonString.
        /// </summary>
        public void Save(string path)
        {
            var fi = new FileInfo(path);
            if (fi.Directory.Exists == false)
            {
                fi.Directory.Create();
            }
            File.WriteAllText(fi.FullName, JsonConvert.SerializeObject(Items, Formatting.Indented));
        }
    }
}
