using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state (time, pointer, screen, data folder) is static, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class 画板测试
{
    static readonly Color 透明 = new Color(0, 0, 0, 0);

    static 画板 新画板()
    {
        var 笔记本 = new GameObject("笔记本");
        var 画线 = 笔记本.AddComponent<画板>();
        画线.笔记本 = 笔记本.GetComponent<RectTransform>();
        画线.笔记本.sizeDelta = new Vector2(400, 300);
        画线.笔记本.position = new Vector3(800, 100, 0);
        画线.笔记 = 笔记本.AddComponent<RawImage>();
        画线.摄像机 = new GameObject("Main Camera").AddComponent<Camera>();
        引擎.加载(笔记本);
        return 画线;
    }

    static void 拖拽(画板 画线, params Vector2[] 点)
    {
        foreach (var p in 点)
        {
            Input.mousePosition = 画线.笔记本.position + new Vector3(p.x, p.y, 0);
            画线.拖拽事件();
            引擎.运行帧();
        }
        画线.拖拽结束();
    }

    [Fact]
    public void 拖拽画出圆点和连线()
    {
        var 画线 = 新画板();
        var 纸 = 画线.texture;
        Assert.Same(纸, 画线.笔记.texture);
        Assert.Equal((400, 300), (纸.width, 纸.height));
        Assert.Equal(透明, 纸.GetPixel(50, 30));
        画线.drag = true;

        拖拽(画线, new Vector2(20, 30), new Vector2(80, 30));
        Assert.Equal(Color.black, 纸.GetPixel(20, 30));
        Assert.Equal(Color.black, 纸.GetPixel(16, 30));
        Assert.Equal(Color.black, 纸.GetPixel(20, 34));
        Assert.Equal(Color.black, 纸.GetPixel(80, 30));
        Assert.Equal(Color.black, 纸.GetPixel(50, 30));
        Assert.Equal(Color.black, 纸.GetPixel(50, 33));
        Assert.Equal(透明, 纸.GetPixel(50, 40));
        Assert.True(画线.timer > 0);

        // 拖拽结束 ends the stroke, so the next one starts alone.
        拖拽(画线, new Vector2(80, 150));
        Assert.Equal(Color.black, 纸.GetPixel(80, 150));
        Assert.Equal(透明, 纸.GetPixel(80, 90));

        画线.offsetX = 10;
        画线.offsetY = -10;
        拖拽(画线, new Vector2(200, 200));
        Assert.Equal(Color.black, 纸.GetPixel(210, 190));
        Assert.Equal(透明, 纸.GetPixel(200, 200));

        画线.drag = false;
        拖拽(画线, new Vector2(300, 250));
        Assert.Equal(透明, 纸.GetPixel(310, 240));
    }
}
