// 播放器：加载场景后一帧一帧地运行，从标准输入读命令
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// Commands take one word, or two words split on spaces.
const string help = "commands: a ButtonManager method (Login, TapTapLogin, HomeToLevel, GameAgain, Prop_Quick, ...), level N, tap, wait S";

Scene.Load();
Console.WriteLine(Scene.Screen());
string line;
// Stops when input ends or when Application.Quit sets Host.quit.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Only public instance methods declared on ButtonManager itself count, so inherited
    // MonoBehaviour methods are refused.
    if (words.Length == 1 && typeof(ButtonManager).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
    {
        Host.Call(Scene.gamemanager.GetComponent<ButtonManager>(), words[0]);
        Host.Frame();
    }
    else if (words.Length == 2 && words[0] == "level" && int.TryParse(words[1], out int n) && Scene.LevelButton(n) is LevelButtonEvent button)
    {
        Host.Call(button, "OnClick");
        Host.Frame();
    }
    else if (words.Length == 1 && words[0] == "tap")
    {
        Host.Frame(true);
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) && s >= 0)
    {
        Host.Run(s);
        Host.Frame();
    }
    else
    {
        Console.WriteLine(help);
        // Skips the screen print after help.
        continue;
    }
    Console.WriteLine(Scene.Screen());
}
