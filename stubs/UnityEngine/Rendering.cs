// Stand-in for Unity's drawing types (Texture, Texture2D, Material, Shader, Renderer, Mesh, Sprite, TextMesh, Light, Camera, GL, Gizmos, GUI): keep their state, draw nothing.
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { HideAndDontSave = 61 }
    public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Keeps its size and its encoded bytes (PNG and JPEG sizes are read from the bytes).
    public class Texture2D : Texture
    {
        internal byte[] m_Encoded;
        internal Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipmap arguments are ignored, and no pixel storage is made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            var size = ImageSize(data);
            if (size == null) return false;
            m_Encoded = (byte[])data.Clone();
            width = size.Value.w; height = size.Value.h;
            return true;
        }

        // Nothing is rendered, so the pixels read back are blank.
        public void ReadPixels(Rect source, int destX, int destY) { m_Encoded = null; }
        public void Apply() { }

        // The loaded PNG as it came; nothing is drawn, so else none.
        public byte[] EncodeToPNG() => m_Encoded != null && m_Encoded.Length > 8 && m_Encoded[0] == 0x89 ? (byte[])m_Encoded.Clone() : new byte[0];

        static (int w, int h)? ImageSize(byte[] b)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
                    i += 2 + len;
                }
            }
            return null;
        }
    }

    public class Shader : Object
    {
        // No shaders are compiled here: Find names a blank one.
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        // The old form taking a shader's source: not compiled here.
        public Material(string contents) { shader = new Shader(); }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        /// <summary>
        /// Always true here, with nothing set; Unity returns false when the pass can't be
        /// activated.
        /// </summary>
        public bool SetPass(int pass) => true;
    }

    public class Mesh : Object { }

    public class Sprite : Object { }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get => m_Material ?? (m_Material = new Material(Shader.Find("Default"))); set => m_Material = value; }
        /// <summary>
        /// Zero-size box at the position in this stub, where Unity gives the world bounding box of
        /// what the renderer draws.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class MeshFilter : Component { }
    public class TextMesh : Component { }
    public class Light : Behaviour { }

    public struct Ray
    {
        /// <summary>
        /// The constructor, origin and direction are internal here, while Unity's Ray makes them
        /// public.
        /// </summary>
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        internal Vector3 origin { get; }
        internal Vector3 direction { get; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        /// <summary>
        /// Screen height here; Unity gives the camera's own viewport height in pixels, which is
        /// smaller when its viewport rect doesn't fill the screen.
        /// </summary>
        public int pixelHeight => Screen.height;
        // Set only while a camera renders; nothing renders here.
        public static Camera current => null;
        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        public Matrix4x4 worldToCameraMatrix
        {
            get { var m = Matrix4x4.identity; m.m22 = -1; return m * transform.worldToLocalMatrix; }
        }
        // An orthographic camera's ray through a screen point, straight ahead.
        public Ray ScreenPointToRay(Vector3 p)
        {
            // The orthographic flag isn't read, so a perspective camera gets parallel rays too,
            // where Unity casts them from the camera's position through the point.
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, 0f);
            return new Ray(transform.TransformPoint(local), transform.forward);
        }
    }

    // Immediate-mode drawing: nothing is drawn.
    public static class GL
    {
        public const int LINES = 1;
        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // No GUI events happen, so no button is ever clicked.
    public static class GUI
    {
        public static bool Button(Rect position, string text) => false;
    }

    public static class GUILayout
    {
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
