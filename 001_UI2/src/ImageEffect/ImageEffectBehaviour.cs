/*
 * Renders the attached camera into two color targets at a scaled resolution, then composites them
 * to the screen with a bloom pass and color adjustments. OnPreRender acquires a main texture with
 * depth and a bloom texture, and binds both as the camera's targets. OnPostRender downsamples the
 * bloom texture, feeds it to the composite pass and releases every temporary texture. Apply pushes
 * the inspector values each frame into a material and property IDs held in a static class that all
 * instances share. Awake must have built that shared state before Apply runs, which is why Apply
 * and OnPreRender fall back to calling it.
 */
using UnityEngine;


namespace ImageEffect
{

    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class ImageEffectBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance: one material, plus property IDs looked up once. Values one
        /// camera writes into the material are seen by the others until something overwrites them.
        /// </summary>
        private static class Uniforms
        {
            public static Material material = null;
            public static int bloomTex = 0;
            public static int bloomScale = 0;
            public static int bloomLuminance = 0;
            public static int bloomGlobal = 0;
            public static int brightness = 0;
            public static int contrast = 0;
            public static int vignette = 0;
            public static int lutTex = 0;

            public static RenderTextureFormat bloomRTFormat = RenderTextureFormat.ARGB32;

            public static bool initialized = false;
        }

        /// <summary>
        /// Scales both the render targets and the downsampled bloom texture; 0.5 halves each
        /// dimension.
        /// </summary>
        public static float ResolutionRatio { get; set; } = 1f;


        [Range(0, 10)]
        public float BloomScale = 1f;
        [Range(0, 2)]
        public float BloomLuminance = 0.5f;
        [Range(0, 1)]
        public float BloomGlobal = 0.1f;

        [Range(-1, 2)]
        public float Brightness;
        [Range(0, 3)]
        public float Contrast = 1;
        public Color Vignette = new Color(0, 0, 0, 0.4f);

        public Texture2D LUT;

        private Camera _camera;

        private RenderTexture _mainRT;
        private RenderTexture _bloomRT;

        private RenderBuffer[] _renderBuffers = new RenderBuffer[2];

        private void Awake()
        {
            // OpenGL ES2 can not be supported.
            if (CheckOpenGLES2())
            {
                // Only disables the component; the rest of Awake still runs and builds the shared
                // material.
                enabled = false;
            }

            _camera = GetComponent<Camera>();
            _camera.depthTextureMode = DepthTextureMode.None;
            _camera.useOcclusionCulling = false;

            if (Uniforms.material == null)
            {
                Uniforms.material = new Material(Shader.Find("Garbevex/ImageEffect"));
            }

            if (!Uniforms.initialized)
            {
                Uniforms.initialized = true;
                InitializeUniforms();
            }
            Apply();
        }

        private void Apply()
        {
            if (Uniforms.material == null)
            {
                // Rebuilds the shared material when it is missing; Awake itself ends by calling
                // Apply again.
                Awake();
            }

            if (LUT == null)
            {
                Shader.DisableKeyword("MBD_LUT_ON");
            }
            else
            {
                Shader.EnableKeyword("MBD_LUT_ON");
            }

            Uniforms.material.SetFloat(Uniforms.bloomScale, BloomScale);
            Uniforms.material.SetFloat(Uniforms.bloomLuminance, BloomLuminance);
            // BloomGlobal and the LUT are shader globals rather than material values, so they
            // reach every shader that reads them.
            Shader.SetGlobalFloat(Uniforms.bloomGlobal, BloomGlobal);

            Uniforms.material.SetFloat(Uniforms.brightness, Brightness);
            Uniforms.material.SetFloat(Uniforms.contrast, Contrast);

            Uniforms.material.SetColor(Uniforms.vignette, Vignette);

            // Writes the global texture only when a different one is bound, and a null LUT is
            // written the same way.
            if (LUT != Shader.GetGlobalTexture(Uniforms.lutTex))
            {
                Shader.SetGlobalTexture(Uniforms.lutTex, LUT);
            }
        }


        private static bool CheckOpenGLES2()
        {
            // Splits on spaces and dots, so "OpenGL ES 2.0" gives OpenGL, ES, 2, 0 and matches,
            // while "OpenGL ES 3.0" fails at the third entry.
            string[] version = SystemInfo.graphicsDeviceVersion.Split(' ', '.');
            if (version[0] != "OpenGL")
            {
                return false;
            }

            return version.Length > 2 && version[1] == "ES" && version[2] == "2";
        }

        private void InitializeUniforms()
        {
            Uniforms.bloomTex = Shader.PropertyToID("_BloomTex");
            Uniforms.bloomScale = Shader.PropertyToID("_BloomScale");
            Uniforms.bloomLuminance = Shader.PropertyToID("_BloomLuminance");
            Uniforms.bloomGlobal = Shader.PropertyToID("_BloomGlobal");
            Uniforms.brightness = Shader.PropertyToID("_Brightness");
            Uniforms.contrast = Shader.PropertyToID("_Contrast");
            Uniforms.vignette = Shader.PropertyToID("_Vignette");
            Uniforms.lutTex = Shader.PropertyToID("_LutTex");

            // Prefers ARGB4444 for the bloom target, then ARGB1555, then the platform default.
            if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB4444))
            {
                Uniforms.bloomRTFormat = RenderTextureFormat.ARGB4444;
            }
            else if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB1555))
            {
                Uniforms.bloomRTFormat = RenderTextureFormat.ARGB1555;
            }
            else
            {
                Uniforms.bloomRTFormat = RenderTextureFormat.Default;
            }
        }

        private void OnPreRender()
        {
            if (!Uniforms.initialized)
            {
                Awake();
            }
            Apply();

            int depthBuffer = 8;

            // Truncated: a 1920x1080 screen at ratio 0.75 gives 1440x810.
            int width = (int)(Screen.width * ResolutionRatio);
            int height = (int)(Screen.height * ResolutionRatio);

            // Frees textures left from a frame whose OnPostRender did not run, so their handles
            // are not lost.
            if (_mainRT != null)
            {
                RenderTexture.ReleaseTemporary(_mainRT);
                _mainRT = null;
            }
            if (_bloomRT != null)
            {
                RenderTexture.ReleaseTemporary(_bloomRT);
                _bloomRT = null;
            }

            _mainRT = RenderTexture.GetTemporary(width, height, depthBuffer);
            _bloomRT = RenderTexture.GetTemporary(width, height, 0, Uniforms.bloomRTFormat);

            _renderBuffers[0] = _mainRT.colorBuffer;
            _renderBuffers[1] = _bloomRT.colorBuffer;

            // Binds both color buffers with the main texture's depth, so the camera writes to both
            // in one pass.
            _camera.SetTargetBuffers(_renderBuffers, _mainRT.depthBuffer);
        }

        private void OnPostRender()
        {
            // Detaches the camera from the temporary textures before they are released below.
            _camera.targetTexture = null;

            // Bloom is downsampled to a sixth of the scaled size: 1920 wide gives 320 at ratio 1
            // and 160 at ratio 0.5.
            float width = Screen.width / (6f / ResolutionRatio);
            float height = Screen.height / (6f / ResolutionRatio);

            RenderTexture bloomBlurTempRT = RenderTexture.GetTemporary((int)width, (int)height, 0, Uniforms.bloomRTFormat);
            // Bilinear filtering lets the small texture be sampled smoothly when it is stretched
            // over the full-size composite.
            bloomBlurTempRT.filterMode = FilterMode.Bilinear;

            // Material pass 1 reads the bloom target into the small texture. Pass 0 then draws the
            // main texture to the screen through the null destination, with the small texture
            // bound as _BloomTex.
            Graphics.Blit(_bloomRT, bloomBlurTempRT, Uniforms.material, 1);

            Uniforms.material.SetTexture(Uniforms.bloomTex, bloomBlurTempRT);
            Graphics.Blit(_mainRT, null, Uniforms.material, 0);

            RenderTexture.ReleaseTemporary(bloomBlurTempRT);

            // Both frame textures are released here and acquired again in the next OnPreRender.
            RenderTexture.ReleaseTemporary(_mainRT);
            _mainRT = null;
            RenderTexture.ReleaseTemporary(_bloomRT);
            _bloomRT = null;
        }


    }

}
