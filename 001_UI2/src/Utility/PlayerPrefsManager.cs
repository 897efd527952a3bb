/*
 * Stores values of any type in PlayerPrefs as JSON strings through Newtonsoft.Json and saves them
 * to disk when the component is destroyed.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Utility
{
    public class PlayerPrefsManager : SingletonMonoBehaviour<PlayerPrefsManager>
    {
        public override void Init()
        {
            // The flag hides the component's object and keeps it from being saved with scenes.
            hideFlags = HideFlags.HideAndDontSave;
        }

        public bool Contains(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        /// <summary>
        /// A missing key, an empty string or JSON that fails to parse returns the fallback t.
        /// Exceptions other than JsonException still propagate.
        /// </summary>
        public T Get<T>(string key, T t = default(T))
        {
            string serializedItem = PlayerPrefs.GetString(key);
            if (string.IsNullOrEmpty(serializedItem))
            {
                return t;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(serializedItem);
            }
            catch (JsonException)
            {
                return t;
            }
        }

        public void Set<T>(string key, T value)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        }

        public void Del(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }

        public void Clear()
        {
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Saving here keeps values set since the last Save from being lost when the object goes
        /// away.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            Save();
        }
    }
}
