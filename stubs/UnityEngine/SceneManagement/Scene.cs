// Stand-in for the Unity engine: a loaded scene, known by its name only.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }
}
