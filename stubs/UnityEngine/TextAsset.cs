// Stand-in for the Unity engine: a text or binary file loaded as an asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            _bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(_bytes); }
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }
    }
}
