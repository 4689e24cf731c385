// Stand-in for the Unity engine: its small types and static classes,
// with only the members that the game's scripts and the player call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        // 两个角度之间最短的差
        public static float DeltaAngle(float current, float target) => Repeat(target - current + 180, 360) - 180;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // 存在文件里，重启后仍在
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        /// <summary>
        /// Each call reads the file anew and SetInt rewrites it at once, unlike Unity, which keeps
        /// prefs in memory and writes them on Save or quit.
        /// </summary>
        static Dictionary<string, int> Read() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(file);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Input
    {
        /// <summary>
        /// Always 0 here, unlike Unity, which counts current touches.
        /// </summary>
        public static int touchCount => 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.press;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag the player loop checks, unlike Unity, which closes the application.
        /// </summary>
        public static void Quit() => Host.quit = true;
    }

    public static class Time
    {
        public static float deltaTime => Host.frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // EventCenter 以它为键；没有一行用到它的值
    public enum EventType { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

// GameCanvas 引用了它，却不用其中的类型
namespace UnityEngine.EventSystems { }
