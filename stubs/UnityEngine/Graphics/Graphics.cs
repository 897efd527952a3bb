// Stand-in for the Unity engine: draws with the GPU; nothing is drawn here.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }
}
