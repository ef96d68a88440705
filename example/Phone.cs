/*
 * Drives the game headless from standard input. Start registers both scene builders with Engine,
 * loads Main, snapshots the screen and runs three seconds. Main then prints the changes and echoes
 * each non-blank line after "> " before handing it to Do. Do performs one command, runs Engine for
 * four seconds or the given wait, and returns Changes. Changes compares every object's visible
 * state with the snapshot in seen and then replaces that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宿主：载入主场景，按标准输入的命令点击、滑动、调用、等待，并打印屏幕上的变化
/// </summary>
public static class Phone
{
    /// <summary>
    /// Holds the last printed value for each object and part label. Any key for an object makes
    /// that object old in Changes.
    /// </summary>
    static Dictionary<(GameObject, string), string> seen = new Dictionary<(GameObject, string), string>();
    static string scene;

    public static void Main()
    {
        Start();
        Console.WriteLine(Changes());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
                continue;
            Console.WriteLine("> " + line);
            // Argument, index and format errors, such as a missing word or an unknown name, are
            // printed and reading goes on.
            try
            {
                Console.WriteLine(Do(line));
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Start()
    {
        Engine.scenes["Main"] = Scenes.MainScene;
        Engine.scenes["End"] = Scenes.EndScene;
        Engine.Load("Main");
        // This silent snapshot marks the loaded objects as old, so the first report holds only the
        // changes from those three seconds.
        Changes();
        Engine.Run(3);
    }

    //一条命令，然后跑几秒；返回屏幕上的变化
    public static string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 4;
        switch (words[0])
        {
            case "tap":
                if (!Engine.Tap(Named(words[1])))
                    return words[1] + " can't be tapped";
                break;
            case "swipe":
                var center = new Vector2(540, 960);
                // Any word other than left, right or up means down; a left swipe goes from (540,
                // 960) to (140, 960).
                var move = words[1] == "left" ? new Vector2(-400, 0) : words[1] == "right" ? new Vector2(400, 0) : words[1] == "up" ? new Vector2(0, 400) : new Vector2(0, -400);
                Engine.Swipe(center, center + move);
                break;
            case "call":
                Call(Named(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "wait":
                seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            default:
                return "commands: tap NAME, swipe left|right|up|down, call NAME METHOD [ARG...], wait SECONDS";
        }
        Engine.Run(seconds);
        return Changes();
    }

    public static GameObject Named(string name)
    {
        return Engine.Objects.FirstOrDefault(go => go.name == name) ?? throw new ArgumentException("no object named " + name);
    }

    //如同别的脚本调用一个公共方法：物体本身或它的组件，参数按类型转换（物体名转成其组件）
    static void Call(GameObject go, string method, string[] args)
    {
        // The GameObject itself is tried before its components. The first target with a public
        // method of that name and argument count is invoked.
        foreach (object target in go.GetComponents<Component>().Prepend<object>(go))
        {
            var found = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (found == null)
                continue;
            var types = found.GetParameters().Select(p => p.ParameterType).ToArray();
            // A Component parameter takes an object name and gets that object's first component of
            // the parameter type, or null. Other types are converted from text, so "3" becomes 3
            // for an int.
            object[] values = args.Select((arg, i) => typeof(Component).IsAssignableFrom(types[i])
                ? Named(arg).GetComponents<Component>().FirstOrDefault(types[i].IsInstanceOfType)
                : Convert.ChangeType(arg, types[i], CultureInfo.InvariantCulture)).ToArray();
            try
            {
                found.Invoke(target, values);
            }
            catch (Exception e)
            {
                // Reflection wraps the method's own exception, so the inner one is logged and the
                // command still runs its seconds.
                Debug.Log(e.InnerException ?? e);
            }
            return;
        }
        throw new ArgumentException(go.name + " has no " + method);
    }

    //新物体只显示文字；旧物体显示出现、隐藏、文字、透明度、黑屏和位置的变化
    public static string Changes()
    {
        var lines = new List<string>();
        var changed = new List<string>();
        var now = new Dictionary<(GameObject, string), string>();
        foreach (var go in Engine.Objects)
        {
            var state = new Dictionary<string, string> { [""] = go.activeInHierarchy ? " shown" : " hidden" };
            var text = go.GetComponent<Text>();
            if (text != null)
                state[": "] = text.text;
            var graphic = go.GetComponent<Graphic>();
            if (graphic != null)
                state[" color "] = string.Join(" ", new[] { graphic.color.r, graphic.color.g, graphic.color.b, graphic.color.a }.Select(c => (Math.Round(c, 1) + 0).ToString("F1", CultureInfo.InvariantCulture)));
            if (go.GetComponent<Image>() != null)
                state[" image "] = go.GetComponent<Image>().enabled ? "on" : "off";
            var rect = (RectTransform)go.transform;
            state[" position "] = rect.anchoredPosition.ToString();
            state[" offset "] = rect.offsetMin.ToString();
            bool old = seen.Keys.Any(k => k.Item1 == go);
            foreach (var part in state)
            {
                now[(go, part.Key)] = part.Value;
                // A new object reports only non-empty text. An old one reports each part that
                // differs from the snapshot or is absent there.
                if (!old && part.Key == ": " && part.Value != "")
                    lines.Add(go.name + part.Key + part.Value);
                if (old && (!seen.TryGetValue((go, part.Key), out var was) || was != part.Value))
                    changed.Add(go.name + part.Key + part.Value);
            }
        }
        // The scene header comes before the new-object lines, which come before the change lines.
        if (scene != Engine.scene)
            lines.Insert(0, "-- scene " + Engine.scene + " --");
        scene = Engine.scene;
        seen = now;
        return string.Join("\n", lines.Concat(changed));
    }
}
