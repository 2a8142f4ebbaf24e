using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the game's Unity scene: creates its objects, joins them to the scripts' fields
/// and loads them. Missing art stays blank. The example and the tests both play through it.
/// </summary>
public static class 场景
{
    public static 全局方法 搭建()
    {
        var 画布 = new GameObject("Canvas");
        GameObject 子物体(string 名字, Transform 父)
        {
            var g = new GameObject(名字);
            g.transform.parent = 父;
            return g;
        }
        Text 文本(string 名字, Transform 父)
        {
            var t = 子物体(名字, 父).AddComponent<Text>();
            t.fontSize = 24;
            return t;
        }

        var 全局物体 = new GameObject("全局");
        var 全局 = 全局物体.AddComponent<全局方法>();
        全局物体.AddComponent<问题>();
        全局.source = 全局物体.AddComponent<AudioSource>();
        全局.擦黑板 = new AudioClip { name = "擦黑板" };
        全局.写黑板 = new AudioClip { name = "写黑板" };

        // Start halves each board's width to 240: ten characters a line, so a board passes 240 in
        // height at its 101st character and every lesson fills the first board and spills into
        // the second.
        全局.黑板 = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            var 黑板 = 子物体("黑板" + (i + 1), 画布.transform);
            黑板.GetComponent<RectTransform>().sizeDelta = new Vector2(480, 300);
            全局.黑板[i] = 文本("黑板文字", 黑板.transform);
        }

        var 笔记本 = 子物体("笔记本", 画布.transform);
        var 画线 = 笔记本.AddComponent<画板>();
        画线.笔记本 = 笔记本.GetComponent<RectTransform>();
        画线.笔记本.sizeDelta = new Vector2(400, 300);
        画线.笔记本.position = new Vector3(800, 100, 0);
        画线.笔记 = 笔记本.AddComponent<RawImage>();
        var 摄像机 = new GameObject("Main Camera");
        画线.摄像机 = 摄像机.AddComponent<Camera>();
        全局.画线 = 画线;
        全局.笔记 = 画线.笔记本;

        全局.闭眼 = 子物体("闭眼", 画布.transform);
        子物体("睁不开眼", 全局.闭眼.transform).AddComponent<Animator>();
        全局.闭眼.SetActive(false);
        全局.老师讲话 = 子物体("老师讲话", 画布.transform);
        全局.老师讲话文本 = 文本("老师讲话文本", 全局.老师讲话.transform);
        全局.老师讲话.SetActive(false);
        全局.返回按钮 = 子物体("返回按钮", 画布.transform);
        全局.返回按钮.SetActive(false);

        全局.过往记录页面 = 子物体("过往记录页面", 画布.transform);
        全局.历史记录 = 子物体("历史记录", 全局.过往记录页面.transform).transform;
        全局.过往记录页面.SetActive(false);
        // The prefab is not in the scene.
        全局.历史记录预制体 = new GameObject("历史记录");
        var 左侧 = 子物体("历史记录_左侧", 全局.历史记录预制体.transform).transform;
        文本("难度", 左侧);
        文本("答案", 左侧);
        var 右侧 = 子物体("历史记录_右侧", 全局.历史记录预制体.transform).transform;
        文本("得分", 右侧);
        子物体("图片", 右侧).AddComponent<Image>();

        // Waits off the screen's right edge until it slides in.
        全局.制作小队页面 = 子物体("制作小队页面", 画布.transform);
        全局.制作小队页面.GetComponent<RectTransform>().anchoredPosition = new Vector2(Screen.width, 0);

        引擎.加载(全局物体, 画布, 摄像机);
        return 全局;
    }

    /// <summary>
    /// The pointer: drags one stroke over the pad, a pad point a frame, then ends it.
    /// </summary>
    public static void 拖拽(画板 画线, params Vector2[] 点)
    {
        foreach (var p in 点)
        {
            Input.mousePosition = 画线.笔记本.position + new Vector3(p.x, p.y, 0);
            画线.拖拽事件();
            引擎.运行帧();
        }
        画线.拖拽结束();
    }
}
