// Stand-in for the Unity engine: a shader, known by name, and the global shader values.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> _propertyIds = new Dictionary<string, int>();
        private static readonly HashSet<string> _keywords = new HashSet<string>();
        private static readonly Dictionary<int, float> _globalFloats = new Dictionary<int, float>();
        private static readonly Dictionary<int, Texture> _globalTextures = new Dictionary<int, Texture>();

        public static Shader Find(string name)
        {
            Shader shader;
            // An unknown name makes and keeps a new shader here, while Unity returns null.
            if (!_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader { name = name };
                _shaders.Add(name, shader);
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!_propertyIds.TryGetValue(name, out id))
            {
                id = _propertyIds.Count + 1;
                _propertyIds.Add(name, id);
            }
            return id;
        }

        public static void EnableKeyword(string keyword)
        {
            _keywords.Add(keyword);
        }

        public static void DisableKeyword(string keyword)
        {
            _keywords.Remove(keyword);
        }

        public static void SetGlobalFloat(int nameID, float value)
        {
            _globalFloats[nameID] = value;
        }

        public static void SetGlobalTexture(int nameID, Texture value)
        {
            _globalTextures[nameID] = value;
        }

        public static Texture GetGlobalTexture(int nameID)
        {
            Texture texture;
            _globalTextures.TryGetValue(nameID, out texture);
            return texture;
        }
    }
}
