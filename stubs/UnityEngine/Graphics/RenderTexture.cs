// Stand-in for the Unity engine: a texture the camera renders into.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderBuffer colorBuffer { get { return new RenderBuffer(); } }

        public RenderBuffer depthBuffer { get { return new RenderBuffer(); } }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
        }

        // Nothing is pooled or allocated on a GPU here: each call gives a new texture.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture();
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }
}
