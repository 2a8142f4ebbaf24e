// A plain stand-in for the Unity engine, not Unity itself: the UI components that the game's
// scripts use.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        string 文字 = "";
        public int fontSize = 14;

        /// <summary>
        /// Setting it grows the rect's height to the wrapped text, as a content size fitter does:
        /// as many characters a line as fontSize fits into the width, fontSize a line.
        /// </summary>
        public string text
        {
            get => 文字;
            set
            {
                文字 = value;
                var 框 = GetComponent<RectTransform>();
                var 每行字数 = Math.Max(1, (int)(框.sizeDelta.x / fontSize));
                var 行数 = value.Split('\n').Sum(段 => Math.Max(1, (段.Length + 每行字数 - 1) / 每行字数));
                框.sizeDelta = new Vector2(框.sizeDelta.x, 行数 * fontSize);
            }
        }
    }
}
