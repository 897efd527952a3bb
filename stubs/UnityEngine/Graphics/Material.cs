// Stand-in for the Unity engine: a material, holding the shader values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, float> _floats;
        private readonly Dictionary<int, Color> _colors;
        private readonly Dictionary<int, Texture> _textures;

        public Material(Shader shader)
        {
            this.shader = shader;
            // The queue is fixed at 2000 here for every shader, while Unity takes a material's
            // default queue from its shader.
            renderQueue = 2000;
            _floats = new Dictionary<int, float>();
            _colors = new Dictionary<int, Color>();
            _textures = new Dictionary<int, Texture>();
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            _floats = new Dictionary<int, float>(source._floats);
            _colors = new Dictionary<int, Color>(source._colors);
            _textures = new Dictionary<int, Texture>(source._textures);
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { _floats[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }

        public float GetFloat(int nameID)
        {
            float value;
            _floats.TryGetValue(nameID, out value);
            return value;
        }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { _colors[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }

        public Color GetColor(int nameID)
        {
            Color value;
            _colors.TryGetValue(nameID, out value);
            return value;
        }

        public void SetTexture(int nameID, Texture value) { _textures[nameID] = value; }

        // No tiling is ever set on a material here, so every texture keeps the default scale.
        public Vector2 GetTextureScale(string name)
        {
            return new Vector2(1f, 1f);
        }
    }
}
