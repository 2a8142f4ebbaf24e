/*
 * Lets the player draw black strokes on a transparent texture shown in 笔记. 拖拽事件, called on each
 * drag update, stamps a disc at the pointer shifted by offsetX and offsetY and fills the gap from
 * the previous point. 拖拽结束 ends the stroke, so the next one does not connect to it. drag gates
 * drawing, and timer totals the time spent drawing.
 */
using UnityEngine;
using UnityEngine.UI;

public class 画板 : MonoBehaviour
{
    private Vector2 lastPos;
    private Vector2 mousePos;
    private bool isBegin;
    public Camera 摄像机;
    public RawImage 笔记;
    public RectTransform 笔记本;
    public float offsetX;
    public float offsetY;
    public bool drag;
    public float timer;
    public Texture2D texture;

    private void Awake()
    {
        // The texture is sized from the notebook's rect, and Draw writes converted local points
        // straight to its pixels.
        texture = new Texture2D((int)笔记本.rect.width,(int)笔记本.rect.height);
        笔记.texture = texture;
        初始化笔记本();
    }
    public void 拖拽事件()
    {
        if (drag)
        {
            timer += Time.deltaTime;
            Vector2 移动;
            // Offsets are added in screen pixels before conversion, so the stroke lands that far
            // away from the pointer.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(笔记本, Input.mousePosition + new Vector3(offsetX, offsetY, 0), 摄像机, out 移动);
            mousePos = new Vector2(Mathf.FloorToInt(移动.x), Mathf.FloorToInt(移动.y));
            Draw(mousePos, 5);
            if (isBegin == false)
            {
                isBegin = true;
                lastPos = mousePos;
            }

            Vector2 将移动 = mousePos - lastPos;
            float 距离 = Mathf.Sqrt(将移动.x * 将移动.x + 将移动.y * 将移动.y);
            int 半径 = 2;
            // Gaps are filled with one stamp per 2 units. For a 9-unit move, 次数 is 4 and stamps
            // land at 2.25, 4.5 and 6.75 along the segment.
            int 次数 = (int)距离 / 半径;

            float x = 将移动.x / 次数;
            float y = 将移动.y / 次数;
            float mid_x = lastPos.x;
            float mid_y = lastPos.y;
            if (距离 > 半径)//两点距离要大于半径才进行插值
            {
                for (int i = 1; i < 次数; i++)
                {
                    var pos_x = mid_x + x * i;
                    var pos_y = mid_y + y * i;
                    Draw(new Vector2(pos_x, pos_y), 5);
                }
            }

            texture.Apply();
            lastPos = mousePos;
        }
    }
    public void 拖拽结束()
    {
        isBegin = false;
    }
    public void 初始化笔记本()
    {
        for (int i = 0; i < texture.height; i++)
        {
            for (int j = 0; j < texture.width; j++)
            {
                // Clears every pixel to fully transparent; the single Apply afterwards uploads all
                // the changes at once.
                texture.SetPixel(j, i, new Color(0, 0, 0, 0));
            }
        }
        texture.Apply();
    }

    private void Draw(Vector2 position, int r)
    {
        for (var i = (0 - r); i < r; i++)
        {
            for (var j = (0 - r); j < r; j++)
            {
                float d = j * j + i * i;
                int x = (int)position.x - j;
                int y = (int)position.y - i;
                if (d <= r * r)
                {
                    // Pixels outside the texture are skipped, and row 0 and column 0 are never
                    // drawn.
                    if (x > 0 && x < texture.width && y > 0 && y < texture.height)
                    {
                        texture.SetPixel(x, y, Color.black);
                    }
                }
            }
        }
    }
}
