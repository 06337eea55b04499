// Stands in for the Unity player on the TV box: settings, the frame loop in real time, the remote's keys and a text screen.
// Commands, one a line on standard input: select NAME | key KEYCODE | wait SECONDS | quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Filled by the reader thread and emptied by the frame loop, which takes at most one line per
    /// frame.
    /// </summary>
    static readonly ConcurrentQueue<string> s_lines = new ConcurrentQueue<string>();
    /// <summary>
    /// Set by the reader once standard input is closed; volatile so that the frame loop sees the
    /// change.
    /// </summary>
    static volatile bool s_inputEnded;
    const double KeyInterval = 0.2;

    public static int Main()
    {
        string assetServer = Setting("CG_ASSET_SERVER", "http://127.0.0.1:8471/");
        if (!assetServer.EndsWith("/"))
            assetServer += "/";
        string gameServer = Setting("CG_GAME_SERVER", "127.0.0.1:5055");
        // The data path is made absolute and the folder is created before it becomes
        // Application.persistentDataPath.
        string data = Path.GetFullPath(Setting("CG_DATA", "data"));
        Directory.CreateDirectory(data);

        Console.OutputEncoding = Encoding.UTF8;
        Application.persistentDataPath = data;
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        Scenes.Register(assetServer, gameServer);
        Engine.LoadLevel("Game_Start");

        // ReadLine blocks, so input is read on its own thread and passed over through s_lines, and
        // the frame loop never waits for input. IsBackground lets the process exit while that
        // thread is still blocked.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                s_lines.Enqueue(line);
            s_inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        double waitUntil = -1;      // a "wait" runs until then
        double nextKey = 0;         // 下一次按键最早的时间
        // Set by a key command so that the screen is printed after the next Engine.Frame has
        // handled the key; while it is set, no new command is read.
        bool printAfterFrame = false;
        bool quit = false;
        while (!quit && !Engine.Quit)
        {
            double now = clock.Elapsed.TotalSeconds;
            if (waitUntil >= 0 && now >= waitUntil)
            {
                waitUntil = -1;
                PrintScreen();
            }
            // Commands are taken only when no wait is running, no print is pending and the next
            // line is not a key command that comes too soon.
            if (waitUntil < 0 && !printAfterFrame && !KeyTooSoon(now, nextKey))
            {
                bool ended = s_inputEnded;  // 先读: 读完最后一行之后才算结束
                if (s_lines.TryDequeue(out string line))
                {
                    // A null separator array splits on whitespace into at most two parts, so
                    // "select Start Button" gives the command "select" and the argument "Start
                    // Button".
                    string[] parts = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                    string command = parts.Length > 0 ? parts[0].ToLowerInvariant() : string.Empty;
                    string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                    switch (command)
                    {
                        case "":
                            break;
                        case "select":
                            GameObject target = Find(arg);
                            if (target == null)
                                Console.WriteLine("no active object named '" + arg + "'");
                            else
                                UICamera.selectedObject = target;
                            PrintScreen();
                            break;
                        case "key":
                            // TryParse also accepts numbers, so IsDefined rejects a number that is
                            // not a KeyCode value, for example "key 99999". Names match without
                            // regard to case, so "escape" works.
                            if (Enum.TryParse(arg, true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key))
                            {
                                Engine.PressKey(key);
                                printAfterFrame = true;
                                nextKey = now + KeyInterval;
                            }
                            else
                                Console.WriteLine("unknown key '" + arg + "'");
                            break;
                        case "wait":
                            // The invariant culture makes "0.5" parse whatever the machine's
                            // locale is. Negative values are rejected.
                            if (double.TryParse(arg, System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture, out double seconds) && seconds >= 0)
                                waitUntil = now + seconds;
                            else
                                Console.WriteLine("wait needs seconds, e.g. 'wait 2'");
                            break;
                        case "quit":
                            quit = true;
                            // The continue skips the frame below, so no frame runs after quit.
                            continue;
                        default:
                            Console.WriteLine("unknown command '" + line.Trim() + "' (select NAME | key KEYCODE | wait SECONDS | quit)");
                            break;
                    }
                }
                else if (ended)
                {
                    // Input is closed and every line has been used, so the loop ends without
                    // running more frames.
                    break;
                }
            }

            // Time is read again so that the frame's delta includes the time spent on the command.
            // On the first frame, last is 0, so the delta is the time since the clock started.
            now = clock.Elapsed.TotalSeconds;
            Engine.Frame((float)(now - last));
            last = now;
            if (printAfterFrame)
            {
                printAfterFrame = false;
                PrintScreen();
            }

            // This caps the loop at about 30 frames a second and subtracts the time already spent;
            // for example, 0.01 s of work gives a sleep of about 0.0233 s.
            double sleep = 1.0 / 30 - (clock.Elapsed.TotalSeconds - now);
            if (sleep > 0)
                Thread.Sleep(TimeSpan.FromSeconds(sleep));
        }

        // Reached on a quit command, on closed input and when Engine.Quit is set.
        Application.Quit();
        Console.WriteLine("quit");
        return 0;
    }

    // 下一个命令是按键, 而上一次按键不到 KeyInterval: PhotonGame 在 0.1 s 内只认一次按键, 遥控器也按不了那么快
    static bool KeyTooSoon(double now, double nextKey)
    {
        // A delay is applied only when the next queued line is a key command. For example, a key
        // at 1.0 s sets nextKey to 1.2, so a key line at 1.1 waits, while "wait 2" goes ahead.
        return now < nextKey && s_lines.TryPeek(out string next)
            && next.TrimStart().StartsWith("key ", StringComparison.OrdinalIgnoreCase);
    }

    static string Setting(string name, string fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        // An empty variable counts as unset and gives the fallback.
        return string.IsNullOrEmpty(value) ? fallback : value;
    }

    // 焦点: 同名的激活物体, 有按钮的优先
    static GameObject Find(string name)
    {
        // Objects that are null or inactive are skipped. Without a button match, the first active
        // match in Engine.Objects order is returned, and null if there is none.
        GameObject found = null;
        foreach (GameObject go in Engine.Objects.ToList())
        {
            if (go == null || !go.activeInHierarchy || go.name != name)
                continue;
            if (go.GetComponent<UIButton>() != null)
                return go;
            if (found == null)
                found = go;
        }
        return found;
    }

    // 屏幕: 场景, 焦点, 每个激活的文字/精灵, 可按的按钮
    static void PrintScreen()
    {
        StringBuilder sb = new StringBuilder();
        GameObject selected = UICamera.selectedObject;
        // The header shows the loaded level and the focused object's name, or "-" when nothing has
        // focus.
        sb.Append("== ").Append(Application.loadedLevelName).Append("  focus: ").Append(selected != null ? selected.name : "-").Append('\n');
        List<string> buttons = new List<string>();
        foreach (GameObject go in Engine.Objects.ToList())
        {
            if (go == null || !go.activeInHierarchy)
                continue;
            UILabel label = go.GetComponent<UILabel>();
            // Labels and sprites must be enabled and have text; TextMesh has no enabled check
            // here. Line breaks are shown as " / " so that each entry stays on one line.
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                sb.Append("  ").Append(Owner(go)).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null && !string.IsNullOrEmpty(mesh.text))
                sb.Append("  ").Append(Owner(go)).Append(": ").Append(mesh.text.Replace("\n", " / ")).Append('\n');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                sb.Append("  ").Append(Owner(go)).Append(" [").Append(sprite.spriteName).Append("]\n");
            UIButton button = go.GetComponent<UIButton>();
            if (button != null && button.enabled)
                buttons.Add(go.name);
        }
        // Enabled buttons are listed by name, separated by spaces, in Engine.Objects order.
        sb.Append("  buttons: ").Append(string.Join(" ", buttons)).Append('\n');
        Console.Write(sb.ToString());
        // Flushing makes each screen appear at once when the output is piped.
        Console.Out.Flush();
    }

    // 名字: 在按钮里的显示为 按钮/名字
    static string Owner(GameObject go)
    {
        // For example, a label "Text" under a button "Play" is shown as "Play/Text"; a button
        // itself, or an object whose parent has no button, keeps its own name.
        Transform parent = go.transform.parent;
        if (go.GetComponent<UIButton>() == null && parent != null && parent.GetComponent<UIButton>() != null)
            return parent.name + "/" + go.name;
        return go.name;
    }
}
