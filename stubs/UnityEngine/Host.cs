// Stand-in for the Unity engine's player loop: not one of Unity's names, but the part that the host
// (player/ and the tests) drives: load a fresh scene, run frames of a fixed length, press the mouse for one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // 每帧时长（秒）
        public const float frame = 0.02f;
        // Application.Quit 之后为 true
        public static bool quit;
        internal static List<Transform> roots = new List<Transform>();
        internal static bool press;
        static bool loaded;
        static double time;
        static List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();

        // 清空场景，build 搭好场景后再激活它
        public static void Load(Action build)
        {
            roots.Clear();
            routines.Clear();
            quit = loaded = false;
            build();
            loaded = true;
            Wake();
        }

        // 预制体：不在场景中，不被查找，不被更新
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Frame(bool mouse = false)
        {
            press = mouse;
            // Time grows by exactly 0.02 s per frame here, whereas Unity's frame time varies with
            // real time.
            time += frame;
            var all = Components();
            foreach (var c in all)
            {
                if (c.awoken && !c.started && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (var c in all)
            {
                if (c.started && c.gameObject.activeInHierarchy) Call(c, "Update");
            }
            foreach (var r in routines.FindAll(r => r.at <= time))
            {
                routines.Remove(r);
                Step(r.routine);
            }
            press = false;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++) Frame();
        }

        // 按名字调用脚本的方法；脚本抛出的异常打印后继续，如 Unity 的播放器
        public static void Call(object target, string method)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void Wake()
        {
            if (!loaded) return;
            foreach (var c in Components())
            {
                if (!c.awoken && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
        }

        internal static void Step(IEnumerator routine)
        {
            try
            {
                // Any yield other than WaitForSeconds, including a nested IEnumerator or
                // WaitForEndOfFrame, just waits one frame in this stub; Unity waits for the nested
                // routine or the end of the frame.
                if (routine.MoveNext()) routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? frame) - 1e-6));
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        // 场景中激活的物体，按层级顺序
        internal static List<GameObject> Scene()
        {
            var list = new List<GameObject>();
            foreach (var t in roots.ToArray()) Add(t, list);
            return list;
        }

        static void Add(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (var child in t.children.ToArray()) Add(child, list);
        }

        static List<Component> Components()
        {
            var list = new List<Component>();
            foreach (var g in Scene()) list.AddRange(g.components);
            return list;
        }
    }
}
