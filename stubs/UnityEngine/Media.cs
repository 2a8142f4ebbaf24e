// A plain stand-in for the Unity engine, not Unity itself: textures and sprites (PNG by the
// StbImageSharp packages), sound, animation, the camera and screen-to-rect mapping.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>
    /// Pixels as Unity holds them: y = 0 is the bottom row.
    /// </summary>
    public class Texture2D : Texture
    {
        Color[] 像素;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            像素 = new Color[width * height];
        }
        /// <summary>
        /// A point outside the texture wraps round to the other side, as with Unity's default
        /// wrap mode, Repeat.
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            像素[(y % height + height) % height * width + (x % width + width) % width] = color;
        }
        public Color GetPixel(int x, int y) => 像素[y * width + x];
        /// <summary>
        /// There is no graphics card to upload to.
        /// </summary>
        public void Apply() { }

        // A PNG lists its rows from the top, so row y of the texture is row height - 1 - y.
        int 字节位置(int x, int y) => ((height - 1 - y) * width + x) * 4;

        public byte[] EncodeToPNG()
        {
            var 数据 = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = 像素[y * width + x];
                    var 位置 = 字节位置(x, y);
                    数据[位置] = (byte)Math.Round(c.r * 255);
                    数据[位置 + 1] = (byte)Math.Round(c.g * 255);
                    数据[位置 + 2] = (byte)Math.Round(c.b * 255);
                    数据[位置 + 3] = (byte)Math.Round(c.a * 255);
                }
            using var 流 = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(数据, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, 流);
            return 流.ToArray();
        }

        /// <summary>
        /// Takes the image's own size.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            var 图像 = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = 图像.Width;
            height = 图像.Height;
            像素 = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var 位置 = 字节位置(x, y);
                    像素[y * width + x] = new Color(图像.Data[位置] / 255f, 图像.Data[位置 + 1] / 255f, 图像.Data[位置 + 2] / 255f, 图像.Data[位置 + 3] / 255f);
                }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        /// <summary>
        /// The state played last.
        /// </summary>
        public string 状态 { get; private set; }
        public void Play(string stateName, int layer, float normalizedTime) => 状态 = stateName;
    }

    public class Camera : Component { }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point less the rect's position on the screen.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.position;
            return true;
        }
    }
}
