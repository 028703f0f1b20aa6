// Stand-in for Unity's drawing types (Texture, Texture2D, Material, Shader, Renderer, Mesh, Sprite, TextMesh, Light, Camera): keep their state, draw nothing.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Keeps its size and its encoded bytes (PNG and JPEG sizes are read from the bytes).
    public class Texture2D : Texture
    {
        internal byte[] m_Encoded;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            var size = ImageSize(data);
            if (size == null) return false;
            m_Encoded = (byte[])data.Clone();
            width = size.Value.w; height = size.Value.h;
            return true;
        }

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

    public class Shader : Object { }
    public class Material : Object { }
    public class Mesh : Object { }
    public class Sprite : Object { }
    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class MeshFilter : Component { }
    public class TextMesh : Component { }
    public class Light : Behaviour { }
    public class Camera : Behaviour { }
}
