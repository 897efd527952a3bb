using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Common.Utility;
using UnityEngine;

namespace Common.Locale
{
    /// <summary>
    /// Holds the supported languages and the texts of the current one. Paths are given as
    /// resource folder plus file name; with isResource they are read from the packaged Resources,
    /// otherwise through FileUtil.
    /// </summary>
    public class LocaleManager
    {
        private static LocaleManager _instance;
        public static LocaleManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocaleManager();
                }

                return _instance;
            }
        }

        private string _resourcePath;
        private SystemLanguage _currentLocale;
        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        public List<SystemLanguage> SupportedLanguages { get; private set; } = new List<SystemLanguage>();

        /// <summary>
        /// Loads the supported list and picks the system language when supported, else the first
        /// one in the list.
        /// </summary>
        public void Init(string resourcePath, string supportedFile, bool isResource)
        {
            _resourcePath = resourcePath;

            using (var reader = new StringReader(Load(resourcePath + supportedFile, isResource)))
            {
                SupportedLanguages = (List<SystemLanguage>)new XmlSerializer(typeof(List<SystemLanguage>)).Deserialize(reader);
            }

            var locale = SupportedLanguages.Contains(Application.systemLanguage) ? Application.systemLanguage : SupportedLanguages[0];
            SetLocale(locale, isResource);
        }

        /// <summary>
        /// Each language's texts are in a file named after it, as Key attributes and their text.
        /// </summary>
        public void SetLocale(SystemLanguage locale, bool isResource)
        {
            var document = XDocument.Parse(Load(_resourcePath + locale + ".xml", isResource));

            _texts = document.Root.Elements().ToDictionary(e => (string)e.Attribute("Key"), e => e.Value);
            _currentLocale = locale;
        }

        public SystemLanguage GetCurrentLocale()
        {
            return _currentLocale;
        }

        /// <summary>
        /// A key with no text reads as the key itself.
        /// </summary>
        public string Get(LocaleType locale)
        {
            string text;
            return _texts.TryGetValue(locale.Key, out text) ? text : locale.Key;
        }

        private static string Load(string path, bool isResource)
        {
            var asset = isResource
                ? Resources.Load<TextAsset>(Path.ChangeExtension(path, null))
                : FileUtil.LoadResource<TextAsset>(path);

            return asset.text;
        }
    }
}
