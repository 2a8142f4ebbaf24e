/*
 * Runs one round of a note-taking game. 开始游戏 picks a random topic for the chosen subject and types
 * it character by character onto two 黑板 text boards. It also starts a once-per-second coroutine
 * that shifts the 画线 pen offset and triggers blink overlays according to 难度. About ten seconds
 * after the last character, 游戏结束 ends the round, draws a random score weighted by difficulty, and
 * saves the drawn texture with the answer and score to an XML file. 读取数据 later reads that file
 * back into a list of history entries. 游戏进行中 is the shared flag that keeps the difficulty
 * coroutines running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Xml;

public class 全局方法 : MonoBehaviour
{
    public 问题 问题;
    /*声明游戏辅助变量*/
    public 画板 画线;
    public int 科目;
    public int 难度;
    public string 知识点;
    public string 答案;
    public Text[] 黑板;
    public GameObject 闭眼;
    public bool 游戏进行中;
    public RectTransform 笔记;
    public int 得分;
    public GameObject 老师讲话;
    public Text 老师讲话文本;
    public GameObject 返回按钮;
    public AudioClip 擦黑板;
    public AudioClip 写黑板;
    public AudioSource source;
    string filePath;
    public Transform 历史记录;
    public GameObject 历史记录预制体;
    public GameObject 过往记录页面;
    public GameObject 制作小队页面;


    void Start()
    {
        // Limits input to a single touch, so the pen follows one pointer.
        Input.multiTouchEnabled = false;
        // Records written by 保存数据 and read by 携程_过往记录 all live in this one file under the
        // platform's persistent data folder.
        filePath = Application.persistentDataPath + "/Data.xml";
        问题 = transform.GetComponent<问题>();
        // Each board starts at half its parent's width and zero height; 黑板_写字 compares the board's
        // height against 240 after each character to decide when it is full.
        黑板[0].GetComponent<RectTransform>().sizeDelta = new Vector2(黑板[0].transform.parent.GetComponent<RectTransform>().rect.width / 2,0);
        黑板[1].GetComponent<RectTransform>().sizeDelta = new Vector2(黑板[1].transform.parent.GetComponent<RectTransform>().rect.width / 2,0);
    }

    /*UI方法*/
    public void 选择科目(int i)
    {
        科目 = i;
    }
    public void 选择难度(int i)
    {
        难度 = i;
    }
    public void 退出游戏()
    {
        Application.Quit();
    }
    public void 方法_滑动页面(Transform t)
    {
        // Toggles the page: a page at x 0 slides to x Screen.width, and any other x slides back to
        // 0. On a 1080-pixel-wide screen, a page at 1080 moves to 0.
        int 方向 = t.GetComponent<RectTransform>().anchoredPosition.x == 0 ? 0 : Screen.width;
        Vector2 目标 = new Vector2(方向 == 0 ? Screen.width : 0, 0);
        StartCoroutine(携程_滑动(t, t.GetComponent<RectTransform>().anchoredPosition, 目标));
    }

    /*游戏方法*/
    public void 开始游戏()
    {
        // Resets the pen before the round: clears the notebook, zeroes the drawing time that 游戏结束
        // checks, and enables drawing.
        画线.初始化笔记本();
        画线.timer = 0;
        画线.drag = true;
        source.clip = 写黑板;
        source.Play();
        游戏进行中 = true;
        // The topic must be picked before 黑板_写字 starts, since the per-character delay is 10
        // seconds divided by its length. A 50-character text waits 0.2 s after each character, so
        // writing takes about 10 s in all.
        选择科目知识点(科目);
        StartCoroutine(黑板_写字(0, 0,10f / 知识点.Length));
        // A 难度 outside 0–3 starts no offset coroutine, so the pen keeps whatever offsets it
        // already has.
        switch (难度)
        {
            case 0:
                StartCoroutine(携程_简单难度(0));
                break;
            case 1:
                StartCoroutine(携程_普通难度(0));
                break;
            case 2:
                StartCoroutine(携程_困难难度(0));
                break;
            case 3:
                StartCoroutine(携程_噩梦难度(0));
                break;
        }
    }
    public void 选择科目知识点(int i)
    {
        // Random.Range with ints excludes the upper bound, so 序号 covers every row of the chosen
        // table. Column 0 is the text to write and column 1 the answer saved with the record. Any
        // 科目 above 2 falls to the last table.
        int 序号;
        if (i == 0)
        {
            序号 = UnityEngine.Random.Range(0, 问题.数学.GetLength(0));
            知识点 = 问题.数学[序号, 0];
            答案 = 问题.数学[序号, 1];
        }
        else if (i == 1)
        {
            序号 = UnityEngine.Random.Range(0, 问题.语文.GetLength(0));
            知识点 = 问题.语文[序号, 0];
            答案 = 问题.语文[序号, 1];
        }
        else if (i == 2)
        {
            序号 = UnityEngine.Random.Range(0, 问题.物理.GetLength(0));
            知识点 = 问题.物理[序号, 0];
            答案 = 问题.物理[序号, 1];
        }
        else
        {
            序号 = UnityEngine.Random.Range(0, 问题.生物.GetLength(0));
            知识点 = 问题.生物[序号, 0];
            答案 = 问题.生物[序号, 1];
        }
        // The fixed sentence is appended after the answer is taken, so it is written on the board
        // but never saved as the answer.
        知识点 += "给你们时间记一下笔记，一会抽一个同学抽查。";
    }
    public void 方法_闭眼(float t)
    {
        StartCoroutine(携程_闭眼(t));
    }

    /// <summary>
    /// Runs once per second while 游戏进行中 is true, each tick starting the next one; 数量 counts ticks
    /// from 0. Only the named axes are set, so an offset keeps its earlier value: at ticks 11–15
    /// offsetY becomes -40 while offsetX stays 40 from ticks 6–10. One-second blinks fire at ticks
    /// 10 and 15.
    /// </summary>
    IEnumerator 携程_简单难度(int 数量)
    {
        if (游戏进行中)
        {
            if (数量 == 10 || 数量 == 15)
            {
                StartCoroutine(携程_闭眼(1));
            }
            if (数量 <= 5)
            {
                画线.offsetY = 40;
            }
            else if (数量 <= 10)
            {
                画线.offsetX = 40;
                画线.offsetY = 40;
            }
            else if (数量 <= 15)
            {
                画线.offsetY = -40;
            }
            else
            {
                画线.offsetX = -40;
                画线.offsetY = -40;
            }
            数量++;
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(携程_简单难度(数量));
        }
    }
    /// <summary>
    /// Uses the same tick scheme as 携程_简单难度 with larger and more frequent shifts; tick 15 starts a
    /// 2-second blink instead of a 1-second one.
    /// </summary>
    IEnumerator 携程_普通难度(int 数量)
    {
        if (游戏进行中)
        {
            if (数量 == 5 || 数量 == 10)
            {
                StartCoroutine(携程_闭眼(1));
            }
            if (数量 == 15)
            {
                StartCoroutine(携程_闭眼(2));
            }
            if (数量 <= 8)
            {
                画线.offsetX = 40;
                画线.offsetY = 40;
            }
            else if (数量 <= 10)
            {
                画线.offsetY = 80;
            }
            else if (数量 <= 12)
            {
                画线.offsetY = -40;
            }
            else if (数量 <= 14)
            {
                画线.offsetX = -40;
            }
            else if (数量 <= 16)
            {
                画线.offsetX = 40;
            }
            else
            {
                画线.offsetX = 80;
                画线.offsetY = 80;
            }
            数量++;
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(携程_普通难度(数量));
        }
    }
    /// <summary>
    /// Offsets are 80 from the first tick, and the 3-second blink at tick 14 coincides with offsetX
    /// moving to -80.
    /// </summary>
    IEnumerator 携程_困难难度(int 数量)
    {
        if (游戏进行中)
        {
            if (数量 == 2 || 数量 == 4 || 数量 == 6 || 数量 == 10)
            {
                StartCoroutine(携程_闭眼(1));
            }
            if (数量 == 14)
            {
                StartCoroutine(携程_闭眼(3));
            }
            if (数量 <= 6)
            {
                画线.offsetX = 80;
                画线.offsetY = 80;
            }
            else if (数量 <= 10)
            {
                画线.offsetY = 80;
            }
            else if (数量 <= 12)
            {
                画线.offsetY = -80;
            }
            else if (数量 <= 14)
            {
                画线.offsetX = -80;
            }
            else if (数量 <= 17)
            {
                画线.offsetX = -80;
                画线.offsetY = -80;
            }
            else
            {
                画线.offsetX = 80;
            }
            数量++;
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(携程_困难难度(数量));
        }
    }
    /// <summary>
    /// Changes direction almost every tick. At tick 11 and ticks 13–16 it sets drag to false, so
    /// strokes are ignored and 画线.timer stops advancing; ticks 12 and 17 turn drawing back on.
    /// </summary>
    IEnumerator 携程_噩梦难度(int 数量)
    {
        if (游戏进行中)
        {
            if (数量 == 1 || 数量 == 3 || 数量 == 10)
            {
                StartCoroutine(携程_闭眼(1));
            }
            if (数量 == 5)
            {
                StartCoroutine(携程_闭眼(3));
            }
            if (数量 == 12)
            {
                StartCoroutine(携程_闭眼(5));
            }
            if (数量 <= 1)
            {
                画线.offsetY = 80;
            }
            else if (数量 <= 2)
            {
                画线.offsetY = -80;
            }
            else if (数量 <= 3)
            {
                画线.offsetX = -80;
            }
            else if (数量 <= 4)
            {
                画线.offsetX = 80;
            }
            else if (数量 <= 5)
            {
                画线.offsetY = -80;
            }
            else if (数量 <= 6)
            {
                画线.offsetY = 80;
            }
            else if (数量 <= 7)
            {
                画线.offsetX = 80;
            }
            else if (数量 <= 8)
            {
                画线.offsetX = -80;
            }
            else if (数量 <= 10)
            {
                画线.offsetY = 120;
            }
            else if (数量 <= 11)
            {
                画线.drag = false;
            }
            else if (数量 <= 12)
            {
                画线.drag = true;
                画线.offsetY = -80;
            }
            else if (数量 <= 16)
            {
                画线.drag = false;
            }
            else if (数量 <= 17)
            {
                画线.drag = true;
                画线.offsetX = 80;
            }
            else if (数量 <= 18)
            {
                画线.offsetY = 120;
            }
            else if (数量 <= 19)
            {
                画线.offsetX = -80;
            }
            else
            {
                画线.offsetY = -80;
            }
            数量++;
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(携程_噩梦难度(数量));
        }
    }
    /// <summary>
    /// Writes 知识点 one character per call into 黑板[i], then recurses with j+1 after waiting t
    /// seconds.
    /// </summary>
    IEnumerator 黑板_写字(int i, int j, float t)
    {
        if (j < 知识点.Length)
        {
            黑板[i].text += 知识点[j];
            // Waiting until the end of the frame gives the layout a chance to update, so the
            // height check below includes this character.
            yield return new WaitForEndOfFrame();
            // Past 240 units of height, writing switches to the other board. The current character
            // moves there: it is taken off the full board, and the new board's text is replaced by
            // it, which also clears that board.
            if(黑板[i].GetComponent<RectTransform>().rect.height > 240)
            {
                黑板[i].text = 黑板[i].text.Remove(黑板[i].text.Length - 1);
                i = i == 0 ? 1 : 0;
                source.clip = 擦黑板;
                source.Play();
                黑板[i].text = 知识点[j].ToString();
            }
            else
            {
                // After a board switch the erase sound is still loaded; the next character that
                // fits restores and replays the writing sound.
                if (source.clip == 擦黑板)
                {
                    source.clip = 写黑板;
                    source.Play();
                }
            }
            j++;
            yield return new WaitForSeconds(t);
            yield return StartCoroutine(黑板_写字(i, j, t));
        }
        else
        {
            // The player gets 10 more seconds to draw after the last character before the round
            // ends.
            source.Stop();
            yield return new WaitForSeconds(10);
            // 游戏结束 clears 游戏进行中, which ends each difficulty coroutine at its next tick. Drag is
            // turned off afterwards, so later strokes are ignored.
            游戏结束(画线.texture);
            画线.drag = false;
        }
    }
    IEnumerator 携程_滑动(Transform t, Vector2 cur, Vector2 tar)
    {
        // The assignment inside the condition moves the page one step and compares the new
        // position with the target. Each step is Screen.width / 30, so a full-width slide takes 30
        // steps, e.g. 36 pixels each on a 1080-pixel screen.
        if((t.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(cur, tar, Screen.width / 30f)) != tar)
        {
            yield return new WaitForSeconds(0.01f);
            yield return StartCoroutine(携程_滑动(t, t.GetComponent<RectTransform>().anchoredPosition, tar));
        }
    }
    IEnumerator 携程_闭眼(float t)
    {
        string 眼睛状态;
        // t selects both the animation state and how long the overlay stays visible. Any value
        // other than 1, 2 or 3, such as the 5 used by 携程_噩梦难度, uses the last state.
        if (t == 1)
            眼睛状态 = "睁眼";
        else if (t == 2)
            眼睛状态 = "睁眼2";
        else if (t == 3)
            眼睛状态 = "睁眼3";
        else
            眼睛状态 = "睁眼4";
        闭眼.SetActive(true);
        // Playing from normalized time 0 restarts the animation even if an earlier blink already
        // showed it.
        闭眼.transform.Find("睁不开眼").GetComponent<Animator>().Play(眼睛状态, 0, 0f);
        yield return new WaitForSeconds(t);
        闭眼.SetActive(false);
    }
    IEnumerator 携程_过往记录()
    {
        过往记录页面.SetActive(true);
        if (File.Exists(filePath))
        {
            var xmlDoc = new XmlDocument();//新建XML文件
            // With XmlResolver null, the document is loaded without resolving external resources.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);
            // Each child of the root list element is one saved round, in the order 保存数据 appended
            // them.
            XmlNodeList nodelist = xmlDoc.SelectSingleNode("list").ChildNodes;
            yield return StartCoroutine(携程_读取记录(0, nodelist));
        }
    }
    IEnumerator 携程_读取记录(int i,XmlNodeList nodelist)
    {
        if (i < nodelist.Count)
        {
            GameObject g = Instantiate(历史记录预制体, 历史记录);
            // The attributes nd, da, df and tp hold the difficulty name, the answer, the score and
            // the Base64 PNG, as written by 保存数据.
            g.transform.Find("历史记录_左侧/难度").GetComponent<Text>().text = "(" + nodelist[i].Attributes["nd"].Value + ")目标：";
            g.transform.Find("历史记录_左侧/答案").GetComponent<Text>().text = nodelist[i].Attributes["da"].Value;
            g.transform.Find("历史记录_右侧/得分").GetComponent<Text>().text = "得分：" + nodelist[i].Attributes["df"].Value;
            // LoadImage replaces the 290×134 size with the PNG's own dimensions, and the sprite
            // covers the whole loaded image.
            Texture2D tex = new Texture2D(290, 134);
            tex.LoadImage(Convert.FromBase64String(nodelist[i].Attributes["tp"].Value));
            Sprite mySprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            g.transform.Find("历史记录_右侧/图片").GetComponent<Image>().sprite = mySprite;
            i++;
            yield return StartCoroutine(携程_读取记录(i, nodelist));
        }
    }

    public void 游戏结束(Texture2D texture)
    {
        string 难度名称 = 难度 == 0 ? "简单" : 难度 == 1 ? "普通" : 难度 == 2 ? "困难" : "噩梦";
        source.Stop();
        游戏进行中 = false;
        // 画线.timer grows only while drawing is enabled and the pointer is dragged, so a round with
        // no drawing scores 0 at any difficulty.
        if (画线.timer > 0)
        {
            // For 难度 1, a roll of 0.7 or below gives 70–100 and anything else 0–70; the integer
            // Range excludes its upper bound, hence 101 and 71. 难度 0 is uniform over 0–100.
            float 随机数 = UnityEngine.Random.Range(0f, 1f);
            if (难度 == 0)
            {
                得分 = UnityEngine.Random.Range(0, 101);
            }
            else if (难度 == 1)
            {
                if (随机数 <= 0.7f)
                    得分 = UnityEngine.Random.Range(70, 101);
                else
                    得分 = UnityEngine.Random.Range(0, 71);
            }
            else if (难度 == 2)
            {
                if (随机数 <= 0.5f)
                    得分 = UnityEngine.Random.Range(50, 101);
                else
                    得分 = UnityEngine.Random.Range(0, 51);
            }
            else
            {
                if (随机数 <= 0.2f)
                    得分 = UnityEngine.Random.Range(40, 101);
                else
                    得分 = UnityEngine.Random.Range(0, 41);
            }
        }
        else
        {
            得分 = 0;
        }
        老师讲话.SetActive(true);
        // The nested conditions map the score to a 评分 entry: above 80 uses index 0, 61–80 index 1,
        // 41–60 index 2, 21–40 index 3, and 20 or less index 4. A score of 65 picks 评分[1].
        老师讲话文本.text = 得分 + "分" + (得分 > 20 ? 得分 > 40 ? 得分 > 60 ? 得分 > 80 ? 问题.评分[0] : 问题.评分[1] : 问题.评分[2] : 问题.评分[3] : 问题.评分[4]);
        返回按钮.SetActive(true);
        // The record holds the texture as drawn up to this call, because 黑板_写字 disables drag only
        // after this method returns.
        保存数据(texture,难度名称,答案,得分.ToString());
    }
    public void 保存数据(Texture2D texture,string nd,string da,string df)
    {
        // The PNG bytes are stored as Base64 in an attribute, so the whole record, image included,
        // sits in one XML element.
        byte[] 图片数据 = texture.EncodeToPNG();
        string tp = Convert.ToBase64String(图片数据);
        // The first save creates the file with a root list element; later saves load the file and
        // append to it.
        if (!File.Exists(filePath))
        {
            var xmlDoc = new XmlDocument();//新建XML文件
            XmlElement list = xmlDoc.CreateElement("list");//生成根目录结点list
            XmlElement li = xmlDoc.CreateElement("li");//在list上创建子节点li
            li.SetAttribute("nd", nd);
            li.SetAttribute("da", da);
            li.SetAttribute("df", df);
            li.SetAttribute("tp", tp);
            li.InnerText = "0";

            list.AppendChild(li);//在根结点list下面生成节点li
            xmlDoc.AppendChild(list);
            xmlDoc.Save(filePath);
        }
        else
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);
            XmlNode list = xmlDoc.SelectSingleNode("list");
            XmlElement li = xmlDoc.CreateElement("li");//在list上创建子节点li
            li.SetAttribute("nd", nd);
            li.SetAttribute("da", da);
            li.SetAttribute("df", df);
            li.SetAttribute("tp",tp);
            // The inner text is the number of children before this one is appended, so entries are
            // numbered 0, 1, 2 in save order, continuing from the 0 given to the first entry.
            li.InnerText = list.ChildNodes.Count.ToString();

            list.AppendChild(li);//在根结点list下面生成节点li
            xmlDoc.Save(filePath);
        }
    }

    public void 读取数据()
    {
        // Destroy takes effect at the end of the frame, so childCount and GetChild(i) still see
        // every old entry while the loop runs.
        for (int i = 0; i < 历史记录.childCount; i++)
        {
            // The record's image was made by 携程_读取记录, and goes with its object.
            Sprite 图片 = 历史记录.GetChild(i).Find("历史记录_右侧/图片").GetComponent<Image>().sprite;
            Destroy(图片.texture);
            Destroy(图片);
            Destroy(历史记录.GetChild(i).gameObject);
        }
        // Rebuilds the list from the file after the old entries are queued for removal.
        StartCoroutine(携程_过往记录());
    }
}
