// Part of the engine stand-in (stubs/UnityEngine): rendering, lighting and audio types; they keep their values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];
        internal int version;

        /// <summary>
        /// Returns the stored array itself, so editing it changes the mesh, while Unity returns a
        /// copy on each read.
        /// </summary>
        public Vector3[] vertices { get => verts; set { verts = value; version++; } }
        public int[] triangles { get => tris; set { tris = value; version++; } }
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Vector3[] normals { get; set; } = new Vector3[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
            normals = new Vector3[0];
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[verts.Length];
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 f = Vector3.Cross(verts[tris[i + 1]] - verts[tris[i]], verts[tris[i + 2]] - verts[tris[i]]);
                for (int k = 0; k < 3; k++)
                    n[tris[i + k]] += f;
            }
            normals = n.Select(v => v.normalized).ToArray();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader;
        public Color color = Color.white;
        public bool enableInstancing;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            enableInstancing = source.enableInstancing;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool own;

        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }

        public Material material
        {
            get
            {
                if (!own && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    own = true;
                }
                return shared;
            }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // Pixels are kept bottom row first, as the engine addresses them.
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipChain argument is ignored here, while Unity builds mipmap levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            format = TextureFormat.RGBA32;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = Byte(c.r);
                    data[i + 1] = Byte(c.g);
                    data[i + 2] = Byte(c.b);
                    data[i + 3] = Byte(c.a);
                }
            using MemoryStream stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        static byte Byte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);

        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        /// <summary>
        /// Empty in this stub, while in Unity Apply uploads pixel changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        /// <summary>
        /// The pixelsPerUnit argument is ignored here, while Unity uses it to size the sprite in
        /// world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
        public float range = 10, intensity = 1;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, farClipPlane = 1000;

        public static Camera main => Host.Find<Camera>(false).FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogStartDistance, fogEndDistance = 300, ambientIntensity = 1;
    }

    public enum ShadowResolution
    {
        Low,
        Medium,
        High,
        VeryHigh
    }

    public static class QualitySettings
    {
        public static int pixelLightCount = 4;
        public static float shadowDistance = 150;
        public static ShadowResolution shadowResolution = ShadowResolution.Medium;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] internal readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1, spatialBlend, minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        public bool loop;
        [NonSerialized] internal AudioClip played;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            played = clip;
            // isPlaying stays true until Stop in this stub, even for a clip that does not loop,
            // while in Unity it turns false when the clip ends.
            isPlaying = clip != null;
        }

        public void Stop() => isPlaying = false;
    }
}
