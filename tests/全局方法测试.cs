/*
 * Each test builds a fresh scene through 场景.搭建 and drives 全局方法 through it, either a whole round or
 * single steps: choosing subject and difficulty, scoring and saving, difficulty drift and closed
 * eyes, listing saved records, sliding a page and quitting. Game time advances only through 引擎.运行
 * and 运行帧 at the fixed 1/64 s step, so the checks made at given seconds fall on frame boundaries.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 全局方法测试
{
    const string 后缀 = "给你们时间记一下笔记，一会抽一个同学抽查。";

    /// <summary>
    /// The scene, with Data.xml in a folder of this test's own.
    /// </summary>
    internal static 全局方法 新场景()
    {
        // persistentDataPath is static, so each test gets a new empty folder and never reads a
        // Data.xml written by another test or run.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        return 场景.搭建();
    }

    static Text 文本(Transform 记录, string 路径) => 记录.Find(路径).GetComponent<Text>();

    [Fact]
    public void 选择科目和难度()
    {
        var 全局 = 新场景();
        var 问题 = 全局.GetComponent<问题>();
        var 表 = new[] { 问题.数学, 问题.语文, 问题.物理, 问题.生物 };
        for (int 科目 = 0; 科目 < 表.Length; 科目++)
        {
            全局.选择科目(科目);
            全局.选择难度(2);
            全局.开始游戏();
            // Single needs exactly one table row whose second column equals the chosen answer;
            // that row's first column plus 后缀 is the expected lesson text.
            var 行 = Enumerable.Range(0, 表[科目].GetLength(0)).Single(r => 表[科目][r, 1] == 全局.答案);
            Assert.Equal(表[科目][行, 0] + 后缀, 全局.知识点);
            // Hard's first second.
            Assert.Equal((80, 80), (全局.画线.offsetX, 全局.画线.offsetY));
        }
    }

    [Fact]
    public void 一局打分并保存()
    {
        var 全局 = 新场景();
        全局.选择科目(0);
        全局.选择难度(0);
        全局.开始游戏();
        Assert.True(全局.source.isPlaying);

        // The clip switches to wiping when the second board has just got its first character,
        // which the check below pins down.
        Assert.True(引擎.运行直到(() => 全局.source.clip == 全局.擦黑板));
        Assert.True(全局.source.isPlaying);
        Assert.Equal(1, 全局.黑板[1].text.Length);
        Assert.True(引擎.运行直到(() => 全局.返回按钮.activeSelf));

        Assert.Equal(全局.知识点, 全局.黑板[0].text + 全局.黑板[1].text);
        Assert.EndsWith(后缀, 全局.知识点);
        Assert.False(全局.source.isPlaying);
        Assert.Equal(0, 全局.得分);
        Assert.True(全局.老师讲话.activeSelf);
        Assert.Equal("0分" + 全局.GetComponent<问题>().评分[4], 全局.老师讲话文本.text);
        var 记录 = XDocument.Load(Path.Combine(Application.persistentDataPath, "Data.xml")).Root.Elements("li").Single();
        Assert.Equal(("简单", 全局.答案, "0"), ((string)记录.Attribute("nd"), (string)记录.Attribute("da"), (string)记录.Attribute("df")));
        Assert.NotEmpty(Convert.FromBase64String((string)记录.Attribute("tp")));
    }

    [Fact]
    public void 普通难度有墨迹时高低两档都会出现()
    {
        var 全局 = 新场景();
        全局.选择难度(1);
        全局.画线.drag = true;
        场景.拖拽(全局.画线, new Vector2(20, 30));
        // The same one-dot texture is scored 50 times, and the test expects the random scores to
        // land both below 70 and at 70 or above.
        var 得分 = Enumerable.Range(0, 50).Select(_ => { 全局.游戏结束(全局.画线.texture); return 全局.得分; }).ToList();
        Assert.Contains(得分, s => s < 70);
        Assert.Contains(得分, s => s >= 70);
    }

    /// <summary>
    /// Each row gives the difficulty, the seconds run after the start, the expected pad offsets and
    /// drag flag, and the Animator state of 睁不开眼, or null when 闭眼 is hidden; for example, easy has
    /// its eyes closed at 10.5 s and open again at 11.5 s.
    /// </summary>
    [Theory]
    [InlineData(0, 10.5f, 40, 40, true, "睁眼")]
    [InlineData(0, 11.5f, 40, -40, true, null)]
    [InlineData(1, 16.5f, 40, -40, true, "睁眼2")]
    [InlineData(2, 16.5f, -80, -80, true, "睁眼3")]
    [InlineData(3, 12.5f, -80, -80, true, "睁眼4")]
    [InlineData(3, 14.5f, -80, -80, false, "睁眼4")]
    [InlineData(3, 17.5f, 80, -80, true, null)]
    public void 难度的漂移和闭眼(int 难度, float 秒, float offsetX, float offsetY, bool drag, string 眼睛状态)
    {
        var 全局 = 新场景();
        全局.选择难度(难度);
        全局.开始游戏();
        引擎.运行(秒);
        Assert.Equal((offsetX, offsetY, drag), (全局.画线.offsetX, 全局.画线.offsetY, 全局.画线.drag));
        Assert.Equal(眼睛状态 != null, 全局.闭眼.activeSelf);
        if (眼睛状态 != null)
            Assert.Equal(眼睛状态, 全局.闭眼.transform.Find("睁不开眼").GetComponent<Animator>().状态);
    }

    [Fact]
    public void 过往记录列出保存的记录()
    {
        var 全局 = 新场景();
        全局.读取数据();
        引擎.运行帧();
        Assert.True(全局.过往记录页面.activeSelf);
        Assert.Equal(0, 全局.历史记录.childCount);

        全局.画线.drag = true;
        场景.拖拽(全局.画线, new Vector2(20, 30));
        全局.保存数据(全局.画线.texture, "困难", "叶绿体", "55");
        全局.保存数据(全局.画线.texture, "噩梦", "幽", "7");
        // Each li holds its record's index in save order.
        Assert.Equal(new[] { "0", "1" }, XDocument.Load(Path.Combine(Application.persistentDataPath, "Data.xml")).Root.Elements("li").Select(li => li.Value));

        // Reopened in one frame: the old list goes at the frame's end.
        全局.读取数据();
        全局.读取数据();
        引擎.运行帧();
        Assert.Equal(2, 全局.历史记录.childCount);
        var 记录 = 全局.历史记录.GetChild(1);
        Assert.Equal("(噩梦)目标：", 文本(记录, "历史记录_左侧/难度").text);
        Assert.Equal("幽", 文本(记录, "历史记录_左侧/答案").text);
        Assert.Equal("得分：7", 文本(记录, "历史记录_右侧/得分").text);
        Assert.Equal("(困难)目标：", 文本(全局.历史记录.GetChild(0), "历史记录_左侧/难度").text);
        var 图片 = 记录.Find("历史记录_右侧/图片").GetComponent<Image>().sprite.texture;
        Assert.Equal((400, 300), (图片.width, 图片.height));
        // The ink at (20, 30) stays at row 30 after the PNG round trip and does not show up at row
        // 270, because 字节位置 flips the rows both when writing and when reading.
        Assert.Equal(Color.black, 图片.GetPixel(20, 30));
        Assert.Equal(new Color(0, 0, 0, 0), 图片.GetPixel(20, 270));
    }

    [Fact]
    public void 滑动页面来回()
    {
        var 全局 = 新场景();
        var 页面 = 全局.制作小队页面.GetComponent<RectTransform>();
        全局.方法_滑动页面(页面);
        引擎.运行(1);
        Assert.Equal(Vector2.zero, 页面.anchoredPosition);
        全局.方法_滑动页面(页面);
        引擎.运行帧();
        // After one frame the page sits strictly between its two ends, so it slides rather than
        // jumps.
        Assert.InRange(页面.anchoredPosition.x, 1, Screen.width - 1);
        引擎.运行(1);
        Assert.Equal(new Vector2(Screen.width, 0), 页面.anchoredPosition);
    }

    [Fact]
    public void 退出游戏()
    {
        var 全局 = 新场景();
        // 已退出 is static and may still be set by an earlier test.
        Application.已退出 = false;
        全局.退出游戏();
        Assert.True(Application.已退出);
    }
}
