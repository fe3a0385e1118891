// Stand-in for the Unity engine's asset and scene components: meshes, materials, shaders,
// renderers, physics bodies, cameras, animators, lights, cloth, audio, particle systems,
// textures and sprites. Nothing is drawn or simulated; each keeps the state the plug-in reads
// and writes, textures decode image files, and particle systems restart when re-enabled.
using System;
using System.Collections.Generic;
using System.Linq;
using Il2CppInterop.Runtime.InteropTypes.Arrays;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Il2CppStructArray<int> triangles { get; set; } = new int[0];

        /// <summary>
        /// Every primitive but Cube gets 6 triangle indices here, so only Cube (12 triangles) and
        /// Quad (2 triangles) match the index counts of Unity's built-in meshes.
        /// </summary>
        internal static Mesh Primitive(PrimitiveType type) => new() { name = type.ToString(), triangles = new int[type == PrimitiveType.Cube ? 36 : 6] };
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new();

        /// <summary>
        /// Any name gives a shader here, made and cached on first request; Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => shaders.TryGetValue(name, out Shader s) ? s : shaders[name] = new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }

        /// <summary>
        /// Only the shader and color are copied here, whereas Unity's copy constructor copies every
        /// property of the source material.
        /// </summary>
        public Material(Material source) : this(source.shader) => color = source.color;

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        private bool instanced;

        public bool enabled { get; set; } = true;

        public Il2CppReferenceArray<Material> sharedMaterials { get; set; } = new Material[0];

        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { sharedMaterials = new[] { value }; instanced = false; }
        }

        /// <summary>The renderer's own copy of its first material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null)
                {
                    // The copy takes its shader's name here, where Unity names the instance after
                    // the material with " (Instance)" added.
                    sharedMaterial = new Material(sharedMaterial);
                    instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;
    }

    public class Cloth : Component { }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public enum HumanBodyBones { Hips = 0, Head = 10 }

    /// <summary>The stand-in reads the humanoid mapping from the bone names under the animator.</summary>
    public class Animator : Behaviour
    {
        public bool isHuman => GetBoneTransform(HumanBodyBones.Hips) != null;

        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
            => transform.Walk().FirstOrDefault(t => t != transform && t.name == humanBoneId.ToString());
    }

    public class AudioClip : Object
    {
        internal byte[] data;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        /// <summary>
        /// Only stored: enabling the object does not start playback here, while Unity plays the
        /// clip on awake when this is set.
        /// </summary>
        public bool playOnAwake { get; set; } = true;

        public float volume { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; private set; } = new GradientColorKey[0];

        public GradientAlphaKey[] alphaKeys { get; private set; } = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public enum ParticleSystemTrailMode { PerParticle, Ribbon }

    /// <summary>Keeps its module settings; it starts over each time its object is enabled.</summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMin, constantMax;

            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }

            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

            public static implicit operator MinMaxCurve(float constant) => new(constant);
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public Gradient gradient;

            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; gradient = null; }

            public static implicit operator MinMaxGradient(Gradient gradient) => new() { gradient = gradient };
        }

        public class MainModule
        {
            public MinMaxCurve startLifetime { get; set; }
            public MinMaxCurve startSize { get; set; }
            public MinMaxCurve startSpeed { get; set; }
            public MinMaxCurve gravityModifier { get; set; }
            public MinMaxGradient startColor { get; set; }
            public int maxParticles { get; set; } = 1000;
        }

        public class EmissionModule
        {
            public MinMaxCurve rateOverTime { get; set; }
        }

        public class NoiseModule
        {
            public bool enabled { get; set; }
            public MinMaxCurve strength { get; set; }
            public float frequency { get; set; }
            public MinMaxCurve scrollSpeed { get; set; }
        }

        public class ColorOverLifetimeModule
        {
            public bool enabled { get; set; }
            public MinMaxGradient color { get; set; }
        }

        public class TrailModule
        {
            public bool enabled { get; set; }
            public ParticleSystemTrailMode mode { get; set; }
            public float ratio { get; set; }
            public MinMaxCurve lifetime { get; set; }
            public float minVertexDistance { get; set; }
            public bool inheritParticleColor { get; set; }
            public bool sizeAffectsWidth { get; set; }
            public bool dieWithParticles { get; set; }
            public MinMaxCurve widthOverTrail { get; set; }
        }

        public MainModule main { get; private set; } = new();
        public EmissionModule emission { get; private set; } = new();
        public NoiseModule noise { get; private set; } = new();
        public ColorOverLifetimeModule colorOverLifetime { get; private set; } = new();
        public TrailModule trails { get; private set; } = new();

        public bool isPlaying { get; private set; }

        public float time { get; set; }

        internal override void OnEnableInternal()
        {
            time = 0f;
            isPlaying = true;
        }

        internal override void OnDisableInternal() => isPlaying = false;

        internal override Component CloneComponent()
        {
            var copy = (ParticleSystem)base.CloneComponent();
            copy.main = (MainModule)Copy(main);
            copy.emission = (EmissionModule)Copy(emission);
            copy.noise = (NoiseModule)Copy(noise);
            copy.colorOverLifetime = (ColorOverLifetimeModule)Copy(colorOverLifetime);
            copy.trails = (TrailModule)Copy(trails);
            return copy;
        }

        private static object Copy(object module) => module.GetType().GetMethod(nameof(MemberwiseClone), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(module, null);
    }

    public enum TextureFormat { RGBA32 = 4 }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }

        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private static Texture2D white;
        private Color[] pixels;

        /// <summary>
        /// The format and mip chain arguments are ignored here; Unity keeps both on the texture.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) => Resize(width, height);

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        public static Texture2D whiteTexture
        {
            get
            {
                if (white is null)
                {
                    white = new Texture2D(4, 4, TextureFormat.RGBA32, false);
                    Array.Fill(white.pixels, Color.white);
                }
                return white;
            }
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>
        /// Coordinates are not clamped or wrapped by wrapMode here as Unity does for GetPixel: an x
        /// past the width reads the next row, and a point outside the pixel array throws.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];

        /// <summary>
        /// Does nothing here; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public static class ImageConversion
    {
        /// <summary>Decodes PNG or JPG data into the texture, with row 0 at the bottom.</summary>
        public static bool LoadImage(Texture2D tex, Il2CppStructArray<byte> data)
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
            tex.Resize(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    byte[] d = image.Data;
                    tex.SetPixel(x, y, new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f));
                }
            return true;
        }
    }

    public enum SpriteMeshType { FullRect, Tight }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        /// <summary>In pixels from the rect's corner.</summary>
        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; }

        /// <summary>
        /// The extrude, meshType, border and generateFallbackPhysicsShape arguments are ignored
        /// here.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border, bool generateFallbackPhysicsShape)
            => new() { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) => StandIn.Engine.Draw("Texture", screenRect, texture?.name, GUI.color);
    }
}
