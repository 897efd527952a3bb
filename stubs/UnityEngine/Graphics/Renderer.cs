// Stand-in for the Unity engine: the base of every component that draws, with its materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _instanced;

        public bool enabled { get; set; } = true;

        // As in the engine, the first read gives this renderer its own copies of the materials.
        public Material material
        {
            get
            {
                Material[] all = materials;
                return all.Length > 0 ? all[0] : null;
            }
            set
            {
                _materials = new[] { value };
                _instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    for (int i = 0; i < _materials.Length; ++i)
                    {
                        _materials[i] = _materials[i] == null ? null : new Material(_materials[i]);
                    }
                    _instanced = true;
                }
                return (Material[])_materials.Clone();
            }
            set
            {
                _materials = (Material[])value.Clone();
                _instanced = true;
            }
        }
    }
}
