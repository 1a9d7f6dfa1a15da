// The host program's part of the engine: builds scenes by name, runs frames, carries out the
// typed commands and prints what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GameHost
{
    /// <summary>Frames run after each command before the game is taken as idle.</summary>
    const int FramesPerCommand = 5;
    static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

    public bool Quit { get { return Engine.QuitRequested; } }
    public readonly List<string> Said = new List<string>();

    public GameHost()
    {
        Engine.SceneBuilder = name =>
        {
            Action build;
            if (!Scenes.All.TryGetValue(name, out build)) return false;
            return Engine.SwitchTo(name, () => { build(); return true; });
        };
        Engine.Say = text => { Said.Add(text); Console.WriteLine(text); };
        if (initialStatics.Count == 0)
            foreach (Type t in typeof(GameManager).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = Copy(f.GetValue(null));
    }

    static object Copy(object value)
    {
        if (value is IList list && value.GetType().IsGenericType)
        {
            var copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object o in list) copy.Add(o);
            return copy;
        }
        return value;
    }

    /// <summary>Starts afresh at a scene: an empty world, the game's statics as at start-up, the
    /// PlayerPrefs file read again.</summary>
    public void Start(string scene)
    {
        Engine.Reset();
        foreach (var pair in initialStatics) pair.Key.SetValue(null, Copy(pair.Value));
        NotificationCenterReset();
        PlayerPrefs.Reload();
        if (!Engine.SceneBuilder(scene)) throw new ArgumentException("no scene " + scene);
        Frames(FramesPerCommand);
    }

    static void NotificationCenterReset()
    {
        typeof(NotificationCenter).GetField("defaultCenter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    /// <summary>Runs frames: at least <paramref name="count"/>, then while a request is under
    /// way (up to 15 s of real time) and a few after it, or while a scene built in the last
    /// frames has not started.</summary>
    public void Frames(int count)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; !Quit && (i < count || Engine.frameCount - Engine.SceneFrame < 3 || clock.Elapsed.TotalSeconds < 15 && Engine.PendingRequests > 0); i++)
        {
            if (i >= count) System.Threading.Thread.Sleep(2);
            if (Engine.PendingRequests > 0) count = i + 3;
            Engine.Frame();
        }
    }

    /// <summary>Carries out one command; returns what it prints (the screen for show, or why a
    /// command could not be carried out).</summary>
    public string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
        GameObject target = arg == "" ? null : Engine.Find(arg, activeOnly: true, indexes: true);
        switch (words[0])
        {
            case "show": return Show();
            case "quit": Application.Quit(); return "";
            case "wait":
                float seconds;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait takes seconds";
                Frames(Math.Max(1, (int)Math.Ceiling(seconds / Engine.Step)));
                return "";
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, out key)) return "no key " + arg;
                Engine.PressKey(key);
                break;
            case "click":
                Button button = target ? target.GetComponent<Button>() : null;
                if (!button || !button.isActiveAndEnabled) return "no active button " + arg;
                if (!button.interactable) return "button " + arg + " cannot be pressed";
                button.onClick.Invoke();
                break;
            case "tap":
                if (!target) return "no active object " + arg;
                Camera cam = Camera.main;
                if (!cam) return "no camera";
                bool shift = rest == "shift";
                Engine.HoldKey(KeyCode.LeftShift, shift);
                Engine.Click(cam.WorldToScreenPoint(target.transform.position));
                Engine.Frame();
                Engine.HoldKey(KeyCode.LeftShift, false);
                break;
            case "type":
                InputField field = target ? target.GetComponent<InputField>() : null;
                if (!field) return "no input field " + arg;
                field.text = "";
                foreach (char c in rest) field.text += c;
                break;
            case "select":
                Dropdown dropdown = target ? target.GetComponent<Dropdown>() : null;
                int index;
                if (!dropdown || !int.TryParse(rest, out index) || index < 0 || index >= dropdown.options.Count) return "no such choice";
                dropdown.value = index;
                break;
            default: return "unknown command " + words[0];
        }
        Frames(FramesPerCommand);
        return "";
    }

    static bool InButton(Transform t)
    {
        for (; t != null; t = t.parent) if (t.GetComponent<Button>() || t.GetComponent<InputField>() || t.GetComponent<Dropdown>()) return true;
        return false;
    }

    /// <summary>The screen: texts, pictures, buttons, GUI labels and the board.</summary>
    public string Show()
    {
        var sb = new StringBuilder("scene " + Engine.LoadedScene + "\n");
        List<GameObject> active = Engine.ActiveObjects().ToList();
        foreach (GameObject go in active)
        {
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            InputField field = go.GetComponent<InputField>();
            Dropdown dropdown = go.GetComponent<Dropdown>();
            if (button && button.enabled)
            {
                Text caption = go.GetComponentInChildren<Text>();
                sb.AppendLine("button " + go.name + ": " + (caption ? caption.text : "") + (button.interactable ? "" : " (cannot be pressed)"));
            }
            else if (field) sb.AppendLine("field " + go.name + ": " + field.text);
            else if (dropdown) sb.AppendLine("dropdown " + go.name + ": " + (dropdown.captionText ? dropdown.captionText.text : "") + " (" + dropdown.options.Count + " choices)");
            else if (text && text.enabled && !InButton(go.transform)) sb.AppendLine("text " + go.name + ": " + text.text);
            else if (go.GetComponent<Image>() && !InButton(go.transform) && go.transform.childCount == 0) sb.AppendLine("picture " + go.name);
        }
        foreach (string label in GUI.Labels) sb.AppendLine("label " + label.Trim());
        Board(sb);
        return sb.ToString().TrimEnd();
    }

    /// <summary>What stands on each point of the board, in each reserve and each prison.</summary>
    static void Board(StringBuilder sb)
    {
        GameObject game = GameObject.Find("Game");
        if (!game) return;
        Func<Transform, string> on = t => t.childCount > 0 ? Short(t.GetChild(0).name) : ".";
        var points = new List<string>();
        for (int i = 0; i < game.transform.childCount; i++)
        {
            Transform p = game.transform.GetChild(i);
            if (p.name.StartsWith("Pos")) points.Add(p.name + "=" + on(p));
        }
        sb.AppendLine("board " + string.Join(" ", points));
        foreach (string holder in new[] { "PiecesForPlayer1", "PiecesForPlayer2", "PrisonForPlayer1", "PrisonForPlayer2" })
        {
            GameObject h = GameObject.Find(holder);
            if (!h) continue;
            var slots = new List<string>();
            for (int i = 0; i < h.transform.childCount; i++) slots.Add(on(h.transform.GetChild(i)));
            sb.AppendLine(holder + " " + string.Join(" ", slots));
        }
    }

    static string Short(string piece)
    {
        return piece.StartsWith("PieceForPlayer1") ? "P1" : piece.StartsWith("PieceForPlayer2") ? "P2" : piece;
    }
}
