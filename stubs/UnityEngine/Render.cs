// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, cameras, lines,
// particles, sound and text meshes. No output device: they keep what is set on them and count what
// is played or rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, RGBA32 }

    public class Material : Object
    {
        public Color color = Color.white;
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            colors = new Dictionary<string, Color>(source.colors);
        }
        public Material(string name) { this.name = name; }
        public void SetColor(string property, Color c) => colors[property] = c;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : default;
    }

    public class Sprite : Object { }
    public class Font : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public int reads, applies;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Only counts the call; no pixels are copied, while Unity reads them from the active
        /// render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int x, int y) => reads++;
        public void Apply() => applies++;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder;
        bool own;

        /// <summary>Reading it makes this renderer's own copy of the shared material, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!own && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); own = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; own = false; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;
        public int renders;
        public static Camera main =>
            Engine.Live().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
        /// <summary>
        /// Only counts the call; nothing is drawn, unlike Unity, which renders the camera's view.
        /// </summary>
        public void Render() => renders++;

        /// <summary>A perspective projection onto the 800 x 600 screen; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float f = Screen.height / 2f / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
            float z = Mathf.Abs(v.z) < 1e-4f ? 1e-4f : v.z;
            return new Vector3(Screen.width / 2f + v.x / z * f, Screen.height / 2f + v.y / z * f, v.z);
        }
    }

    public class LineRenderer : Renderer
    {
        public List<Vector3> points = new List<Vector3>();
        public int positionCount
        {
            get => points.Count;
            set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
        }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int i, Vector3 p) => points[i] = p;
    }

    public class ParticleSystem : Component
    {
        public int plays, emitted;
        public bool isPlaying { get; private set; }
        public void Play() { plays++; isPlaying = true; }
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Only adds to the count; no particles are created.
        /// </summary>
        public void Emit(int count) => emitted += count;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f, pitch = 1f;
        public int plays;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since no clip is played; in Unity it turns false once
        /// the clip ends.
        /// </summary>
        public void Play() { plays++; isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }
}
