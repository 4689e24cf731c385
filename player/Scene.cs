// 场景：Unity 的场景文件不在，这里用代码搭建，做 Unity 播放器加载场景的事
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built objects between frames; Load must run first, since every other member reads
/// gamemanager or canvases.
/// </summary>
public static class Scene
{
    public static GameObject gamemanager;

    // CanvasManager 的九个画布，按字段名去掉 canvas_
    public static GameObject[] canvases;

    /// <summary>
    /// Order matters: Build takes index 0 as the game canvas and index 1 as the level canvas. Each
    /// name must match a CanvasManager field after canvas_, or GetField gives null and SetValue
    /// throws.
    /// </summary>
    static string[] canvasnames = { "game", "level", "setup", "home", "Login", "gamesuccess", "gamelose", "privacy", "useragreement" };

    public static void Load()
    {
        Host.Load(Build);
        Host.Frame();
    }

    static void Build()
    {
        // Pin and RotateSelf find this object by its tag in Awake to reach GameManager and
        // DataManager.
        gamemanager = new GameObject("GameManager") { tag = "GameManager" };
        gamemanager.AddComponent<DataManager>();
        gamemanager.AddComponent<GameManager>();
        var gameCanvas = gamemanager.AddComponent<GameCanvas>();
        var levelCanvas = gamemanager.AddComponent<LevelCanvas>();
        var canvasManager = gamemanager.AddComponent<CanvasManager>();
        gamemanager.AddComponent<HttpManager>();
        gamemanager.AddComponent<ButtonManager>();

        canvases = Array.ConvertAll(canvasnames, n => new GameObject(n));
        for (int i = 0; i < canvases.Length; i++)
        {
            // Only the Login canvas starts shown.
            canvases[i].SetActive(canvasnames[i] == "Login");
            typeof(CanvasManager).GetField("canvas_" + canvasnames[i]).SetValue(canvasManager, canvases[i]);
        }

        // 关卡按钮：子物体0为关卡数字（隐藏），子物体1为锁
        levelCanvas.levelbuttonprefab = Host.Prefab("levelbutton");
        levelCanvas.levelbuttonprefab.AddComponent<LevelButtonEvent>();
        Child(levelCanvas.levelbuttonprefab, "number").AddComponent<Text>().gameObject.SetActive(false);
        Child(levelCanvas.levelbuttonprefab, "lock");
        // LevelButton reads the buttons from this single page.
        levelCanvas.levelpage = new[] { Child(canvases[1], "page") };

        gameCanvas.circleprefab = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            gameCanvas.circleprefab[i] = Host.Prefab("circle" + (i + 1));
            // The Circle tag lets Pin and Screen find the target, and RotateSelf makes it spin.
            gameCanvas.circleprefab[i].tag = "Circle";
            gameCanvas.circleprefab[i].AddComponent<RotateSelf>();
        }
        gameCanvas.pinprefab = Host.Prefab("pin");
        gameCanvas.pinprefab.tag = "Pin";
        gameCanvas.pinprefab.AddComponent<Pin>();
        Child(Child(gameCanvas.pinprefab, "head"), "number").AddComponent<Text>();
        gameCanvas.circlepoint = Child(canvases[0], "circlepoint");
        // circlepoint sits 600 units above startpoint on the game canvas.
        gameCanvas.circlepoint.transform.localPosition = new Vector3(0, 300, 0);
        gameCanvas.startpoint = Child(canvases[0], "startpoint");
        gameCanvas.startpoint.transform.localPosition = new Vector3(0, -300, 0);
        gameCanvas.readypinbox = Child(canvases[0], "readypinbox");
        for (int i = 0; i < 5; i++)
        {
            Child(Child(gameCanvas.readypinbox, "pin" + i), "number").AddComponent<Text>();
        }
    }

    /// <summary>
    /// The constructor puts the new object at the scene root; assigning parent moves it off the
    /// root list.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // 关卡按钮 n，从 1 数起
    public static LevelButtonEvent LevelButton(int n)
    {
        var page = gamemanager.GetComponent<LevelCanvas>().levelpage[0].transform;
        // For example, with 20 buttons, level 20 gives child 19 and level 21 gives null.
        return n >= 1 && n <= page.childCount ? page.GetChild(n - 1).GetComponent<LevelButtonEvent>() : null;
    }

    // 显示的画布 | 显示的文字 | 靶盘的转角
    public static string Screen()
    {
        var names = new List<string>();
        var texts = new List<string>();
        foreach (var c in canvases)
        {
            if (c.activeSelf) names.Add(c.name);
            Texts(c.transform, texts);
        }
        var line = "screen: " + string.Join(" ", names) + " | " + string.Join(" ", texts);
        // The turn part comes from the first Circle found and is left out when none exists; for
        // example, a z angle of 123.6 prints as turn 124.
        var circle = GameObject.FindGameObjectWithTag("Circle");
        return circle == null ? line : line + " | turn " + Math.Round(circle.transform.localEulerAngles.z);
    }

    static void Texts(Transform t, List<string> texts)
    {
        // An inactive object hides its whole subtree, so hidden canvases and each level button's
        // hidden number add no text.
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<Text>();
        if (text != null) texts.Add(text.text);
        for (int i = 0; i < t.childCount; i++) Texts(t.GetChild(i), texts);
    }
}
