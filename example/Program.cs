// Plays one round as the Unity host would: SUBJECT (0 数学, 1 语文, 2 物理, 3 生物), DIFFICULTY
// (0 简单, 1 普通, 2 困难, 3 噩梦), then strokes of pad points such as "20,30;80,30;80,90".
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var 全局 = 场景.搭建();
全局.选择科目(int.Parse(args[0]));
全局.选择难度(int.Parse(args[1]));
全局.开始游戏();
foreach (var 笔画 in args.Skip(2))
    场景.拖拽(全局.画线, 笔画.Split(';').Select(点 => 点.Split(',')).Select(xy => new Vector2(int.Parse(xy[0]), int.Parse(xy[1]))).ToArray());
引擎.运行直到(() => 全局.返回按钮.activeSelf);
Console.WriteLine("黑板一：" + 全局.黑板[0].text);
Console.WriteLine("黑板二：" + 全局.黑板[1].text);
Console.WriteLine("老师：" + 全局.老师讲话文本.text);

全局.读取数据();
引擎.运行帧();
Console.WriteLine("过往记录（" + Application.persistentDataPath + "/Data.xml）：");
for (int i = 0; i < 全局.历史记录.childCount; i++)
{
    var 记录 = 全局.历史记录.GetChild(i);
    Text 文本(string 路径) => 记录.Find(路径).GetComponent<Text>();
    var 图片 = 记录.Find("历史记录_右侧/图片").GetComponent<Image>().sprite.texture;
    Console.WriteLine(文本("历史记录_左侧/难度").text + 文本("历史记录_左侧/答案").text + "  " + 文本("历史记录_右侧/得分").text + "  图片 " + 图片.width + "x" + 图片.height);
}

for (int i = 0; i < 2; i++)
{
    全局.方法_滑动页面(全局.制作小队页面.transform);
    引擎.运行(1);
    Console.WriteLine("制作小队页面停在 x = " + 全局.制作小队页面.GetComponent<RectTransform>().anchoredPosition.x);
}
全局.退出游戏();
Console.WriteLine(Application.已退出 ? "已退出" : "未退出");
