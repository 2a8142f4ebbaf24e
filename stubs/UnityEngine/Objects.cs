// A plain stand-in for the Unity engine, not Unity itself: the objects, components and transforms
// that the game's scripts use, written from their calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the whole hierarchy of original, with its components, under parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var 副本 = (GameObject)original.MemberwiseClone();
            副本.组件 = original.组件.Select(c => { var 组件 = (Component)c.MemberwiseClone(); 组件.gameObject = 副本; return 组件; }).ToList();
            副本.transform = 副本.GetComponent<Transform>();
            副本.transform.子 = new List<Transform>();
            副本.transform.父 = null;
            副本.transform.parent = parent;
            foreach (var 子 in original.transform.子)
                Instantiate(子.gameObject, 副本.transform);
            return 副本;
        }

        /// <summary>
        /// Takes effect at the end of the frame, as in Unity. A texture or sprite holds no memory
        /// here beyond what .NET frees.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
                引擎.待销毁.Add(g);
        }
    }

    /// <summary>
    /// Every object here is a UI object: its transform is a RectTransform.
    /// </summary>
    public class GameObject : Object
    {
        internal List<Component> 组件 = new List<Component>();
        public Transform transform { get; internal set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => 组件.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var 组件实例 = new T { gameObject = this };
            组件.Add(组件实例);
            return 组件实例;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform 父;
        internal List<Transform> 子 = new List<Transform>();
        /// <summary>
        /// Where the object stands on the screen, in pixels from the bottom left.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get => 父;
            set
            {
                父?.子.Remove(this);
                父 = value;
                父?.子.Add(this);
            }
        }
        public int childCount => 子.Count;
        public Transform GetChild(int index) => 子[index];
        /// <summary>
        /// Finds a child by its name, or a descendant by a path of names such as "a/b".
        /// </summary>
        public Transform Find(string n)
        {
            Transform 结果 = this;
            foreach (var 名字 in n.Split('/'))
                结果 = 结果?.子.Find(c => c.gameObject.name == 名字);
            return 结果;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }
}
