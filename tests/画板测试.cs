using UnityEngine;
using Xunit;

// The engine's state (time, pointer, screen, data folder) is static, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class 画板测试
{
    static readonly Color 透明 = new Color(0, 0, 0, 0);

    [Fact]
    public void 拖拽画出圆点和连线()
    {
        var 画线 = 场景.搭建().画线;
        var 纸 = 画线.texture;
        Assert.Same(纸, 画线.笔记.texture);
        Assert.Equal((400, 300), (纸.width, 纸.height));
        Assert.Equal(透明, 纸.GetPixel(50, 30));
        画线.drag = true;

        场景.拖拽(画线, new Vector2(20, 30), new Vector2(80, 30));
        Assert.Equal(Color.black, 纸.GetPixel(20, 30));
        Assert.Equal(Color.black, 纸.GetPixel(16, 30));
        Assert.Equal(Color.black, 纸.GetPixel(20, 34));
        Assert.Equal(Color.black, 纸.GetPixel(80, 30));
        Assert.Equal(Color.black, 纸.GetPixel(50, 30));
        Assert.Equal(Color.black, 纸.GetPixel(50, 33));
        Assert.Equal(透明, 纸.GetPixel(50, 40));
        Assert.True(画线.timer > 0);

        // 拖拽结束 ends the stroke, so the next one starts alone.
        场景.拖拽(画线, new Vector2(80, 150));
        Assert.Equal(Color.black, 纸.GetPixel(80, 150));
        Assert.Equal(透明, 纸.GetPixel(80, 90));

        // Ink past the pad's right edge is dropped, not wrapped round to its left edge.
        场景.拖拽(画线, new Vector2(398, 150));
        Assert.Equal(Color.black, 纸.GetPixel(399, 150));
        Assert.Equal(透明, 纸.GetPixel(2, 150));

        画线.offsetX = 10;
        画线.offsetY = -10;
        场景.拖拽(画线, new Vector2(200, 200));
        Assert.Equal(Color.black, 纸.GetPixel(210, 190));
        Assert.Equal(透明, 纸.GetPixel(200, 200));

        画线.drag = false;
        场景.拖拽(画线, new Vector2(300, 250));
        Assert.Equal(透明, 纸.GetPixel(310, 240));
    }
}
