/*
 * Holds request parameters in one of two stores, chosen by the factory that created the instance.
 * Data pairs alternating key/value arguments into a Hashtable. DataArray keeps the arguments as a
 * positional array. The private constructor forces use of these factories, so table methods suit
 * Data instances and the indexer suits DataArray instances.
 */
using System;
using System.Collections;

namespace Net.WWW {
    public class MessageData {
        private Hashtable _table;
        private object[] _argumentArray;
        private MessageData() { }

        public static MessageData Data(params object[] args) {
            var param = new MessageData() {
                _table = Hash(args)
            };
            return param;
        }

        public static MessageData DataArray(params object[] args) {
            var param = new MessageData() {
                _argumentArray = args
            };
            return param;
        }

        public Hashtable ToHashTable() {
            return _table;
        }

        public object this[int index] {
            get {
                // A Data instance has no array, so every index returns null instead of throwing.
                if (_argumentArray == null)return null;

                if (index < 0 || index >= _argumentArray.Length) throw new IndexOutOfRangeException();

                return _argumentArray[index];
            }
        }

        public object Get(object key) {
            if (_table.Contains(key)) {
                return _table[key];
            }
            return null;
        }

        public void Add(string key, object value) {
            // Hashtable.Add throws ArgumentException when the key already exists, while Set
            // overwrites the existing value.
            _table.Add(key, value);
        }

        public void Set(string key, object value) {
            _table[key] = value;
        }

        public static Hashtable Hash(params object[] args) {
            // A null or odd-length list yields an empty table, so ("a", 1, "b") drops every pair.
            // A repeated key, as in ("a", 1, "a", 2), throws from Hashtable.Add.
            if (args == null || args.Length % 2 != 0) return new Hashtable();

            var hashtable = new Hashtable(args.Length / 2);
            for (int i = 0; i < args.Length - 1; i += 2) {
                hashtable.Add(args[i], args[i + 1]);
            }
            return hashtable;
        }
    }
}
