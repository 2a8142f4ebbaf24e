// A plain stand-in for the Unity engine, not Unity itself: its value types and the static state
// that the host sets (time step, pointer, screen, data folder).
using System;
using System.IO;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            var 差 = target - current;
            var 距离 = Mathf.Sqrt(差.x * 差.x + 差.y * 差.y);
            if (距离 <= maxDistanceDelta)
                return target;
            return new Vector2(current.x + 差.x / 距离 * maxDistanceDelta, current.y + 差.y / 距离 * maxDistanceDelta);
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public record struct Rect(float x, float y, float width, float height);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color black => new Color(0, 0, 0, 1);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
    }

    public static class Random
    {
        static readonly System.Random 源 = new System.Random();
        /// <summary>
        /// From min up to max, max excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => 源.Next(minInclusive, maxExclusive);
        /// <summary>
        /// From min to max, both included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (源.Next(0x1000001) / (float)0x1000000);
    }

    public static class Time
    {
        /// <summary>
        /// The fixed step of every frame that 引擎 runs.
        /// </summary>
        public static float deltaTime = 1 / 64f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "课堂笔记")).FullName;
        /// <summary>
        /// Set by Quit, so that the host can see it was asked to.
        /// </summary>
        public static bool 已退出;
        public static void Quit() => 已退出 = true;
    }
}
