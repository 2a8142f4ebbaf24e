// A plain stand-in for the Unity engine, not Unity itself: MonoBehaviour and its coroutines, run
// as Unity runs them, and 引擎, the host's player loop, which has no Unity API of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine at once, up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var 协程 = new Coroutine(routine);
            协程.推进();
            return 协程;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float 秒;
        public WaitForSeconds(float seconds) => 秒 = seconds;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator 例程;
        internal bool 已结束;
        internal double 到期;
        Coroutine 等待者;

        internal Coroutine(IEnumerator routine) => 例程 = routine;

        /// <summary>
        /// Runs the routine to its next yield and files it where that yield resumes it. A routine
        /// that ends resumes the one that waits for it.
        /// </summary>
        internal void 推进()
        {
            while (例程.MoveNext())
            {
                switch (例程.Current)
                {
                    case WaitForSeconds 等待:
                        到期 = 引擎.时刻 + 等待.秒;
                        引擎.计时.Add(this);
                        return;
                    case WaitForEndOfFrame _:
                        引擎.帧末.Add(this);
                        return;
                    case Coroutine 子 when !子.已结束:
                        子.等待者 = this;
                        return;
                }
            }
            已结束 = true;
            等待者?.推进();
        }
    }

    /// <summary>
    /// The host's player loop: loads a scene's objects and runs frames of a fixed Time.deltaTime.
    /// </summary>
    public static class 引擎
    {
        internal static double 时刻;
        internal static readonly List<Coroutine> 计时 = new List<Coroutine>();
        internal static readonly List<Coroutine> 帧末 = new List<Coroutine>();
        internal static readonly List<GameObject> 待销毁 = new List<GameObject>();

        /// <summary>
        /// Calls Awake of every behaviour under the roots, then Start of every one, as a loaded
        /// scene does. Whatever ran before is dropped.
        /// </summary>
        public static void 加载(params GameObject[] 根)
        {
            时刻 = 0;
            计时.Clear();
            帧末.Clear();
            待销毁.Clear();
            var 脚本 = 根.SelectMany(全部).SelectMany(g => g.组件.OfType<MonoBehaviour>()).ToList();
            foreach (var 方法名 in new[] { "Awake", "Start" })
                foreach (var s in 脚本)
                    s.GetType().GetMethod(方法名, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, null);
        }
        static IEnumerable<GameObject> 全部(GameObject g) => g.transform.子.SelectMany(c => 全部(c.gameObject)).Prepend(g);

        /// <summary>
        /// One frame: resumes the coroutines that are due, then those waiting for the end of the
        /// frame, then carries out the destroys.
        /// </summary>
        public static void 运行帧()
        {
            时刻 += Time.deltaTime;
            var 到期的 = 计时.Where(c => c.到期 <= 时刻).ToList();
            计时.RemoveAll(到期的.Contains);
            到期的.ForEach(c => c.推进());
            var 帧末的 = 帧末.ToList();
            帧末.Clear();
            帧末的.ForEach(c => c.推进());
            待销毁.ForEach(g => g.transform.parent = null);
            待销毁.Clear();
        }

        public static void 运行(float 秒) => 运行直到(() => false, 秒);

        /// <summary>
        /// Runs frames until the condition holds, for 最多秒 of game time at most, and says whether
        /// it held.
        /// </summary>
        public static bool 运行直到(Func<bool> 条件, float 最多秒 = 60)
        {
            var 止 = 时刻 + 最多秒;
            while (!条件())
            {
                if (时刻 >= 止)
                    return false;
                运行帧();
            }
            return true;
        }
    }
}
