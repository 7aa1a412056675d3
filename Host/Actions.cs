// The player's part of the start: runs an actions script from the first frame, one action a line (`#` starts a
// comment), then the frames on to the count. The count bounds the run, and a quit ends it.
//   wait N                       run N frames
//   click PATH                   a tap as NGUI's camera gives it: OnPress(true), OnPress(false), OnClick
//   send OBJECT METHOD [ARG]     SendMessage, as a button that the missing scene wired would send it
//   type PATH TEXT               typing into the UIInput at PATH (\b a backspace), then its submit where the code set one
//   show [PATH]                  each active object under PATH (or every root) that shows something
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Actions
{
    const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;
    readonly int frames;
    readonly TextWriter output;

    /// <summary>Frames run so far.</summary>
    public int Frame { get; private set; }

    public Actions(int frames, TextWriter output)
    {
        this.frames = frames;
        this.output = output;
    }

    bool Done { get { return Frame >= frames || Engine.QuitRequested; } }

    public void Run(IEnumerable<string> lines)
    {
        foreach (string raw in lines)
        {
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            if (Done) break;
            output.WriteLine("[" + Frame + "] " + line);
            Do(line);
        }
        Wait(frames - Frame);
    }

    void Wait(int count)
    {
        for (int i = 0; i < count && !Done; i++)
        {
            Engine.Frame();
            Frame++;
        }
    }

    void Do(string line)
    {
        string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string rest = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "wait":
                if (int.TryParse(rest, out int n)) Wait(n); else output.WriteLine("wait: not a frame count: " + rest);
                break;
            case "click": Click(rest); break;
            case "send": Send(rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)); break;
            case "type": Type(rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)); break;
            case "show": Show(rest); break;
            default: output.WriteLine("unknown action: " + w[0]); break;
        }
    }

    GameObject Active(string action, string path)
    {
        GameObject go = path.Length == 0 ? null : SceneQuery.FindActive(path);
        if (go == null) output.WriteLine(action + ": no active object at " + path);
        return go;
    }

    void Click(string path)
    {
        GameObject go = Active("click", path);
        if (go == null) return;
        if (!Handlers(go, "OnPress").Concat(Handlers(go, "OnClick")).Any()) output.WriteLine("click: nothing at " + path + " takes a tap");
        go.SendMessage("OnPress", true, Quiet);
        go.SendMessage("OnPress", false, Quiet);
        go.SendMessage("OnClick", Quiet);
    }

    /// <summary>A handler that takes a GameObject gets the object named ARG (one under OBJECT, else a new one), or OBJECT itself.</summary>
    void Send(string[] w)
    {
        if (w.Length < 2) { output.WriteLine("send: OBJECT METHOD [ARG]"); return; }
        GameObject target = GameObject.Find(w[0]);
        if (target == null) { output.WriteLine("send: no object " + w[0] + " in this scene"); return; }
        object value = w.Length > 2 ? w[2] : null;
        if (Handlers(target, w[1]).Any(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject)))
            value = w.Length < 3 ? target : target.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == w[2]) ?? new GameObject(w[2]);
        target.SendMessage(w[1], value);
    }

    /// <summary>The methods of that name on the object's scripts, as SendMessage looks for them.</summary>
    static IEnumerable<MethodInfo> Handlers(GameObject go, string method)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            for (System.Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method) yield return m;
    }

    /// <summary>Selects the input, types the text (the input keeps to its own limits), then submits where the code set a receiver.</summary>
    void Type(string[] w)
    {
        GameObject go = Active("type", w.Length > 0 ? w[0] : "");
        if (go == null) return;
        UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
        if (input == null) { output.WriteLine("type: no input at " + w[0]); return; }
        go.SendMessage("OnSelect", true, Quiet);
        go.SendMessage("OnInput", w.Length > 1 ? w[1].Replace("\\b", "\b") : "", Quiet);
        if (input.eventReceiver != null) input.Submit();
        else go.SendMessage("OnSelect", false, Quiet);
    }

    void Show(string path)
    {
        GameObject[] roots = path.Length == 0 ? SceneQuery.Roots() : new[] { Active("show", path) };
        foreach (GameObject root in roots) if (root != null) Show(root);
    }

    void Show(GameObject go)
    {
        var shown = new StringBuilder();
        foreach (UILabel l in go.GetComponents<UILabel>()) if (l.enabled) shown.Append("  label \"" + l.text.Replace("\n", "\\n") + "\"");
        foreach (UISprite s in go.GetComponents<UISprite>()) if (s.enabled) shown.Append("  sprite \"" + s.spriteName + "\"");
        foreach (UIInput i in go.GetComponents<UIInput>()) if (i.enabled) shown.Append("  input \"" + i.text + "\"");
        foreach (UICheckbox c in go.GetComponents<UICheckbox>()) if (c.enabled) shown.Append("  checkbox " + (c.isChecked ? "on" : "off"));
        if (shown.Length > 0) output.WriteLine("  " + PathOf(go.transform) + shown);
        foreach (Transform child in go.transform) if (child.gameObject.activeInHierarchy) Show(child.gameObject);
    }

    static string PathOf(Transform t)
    {
        Transform parent = SceneQuery.ParentOf(t);
        return parent == null ? t.name : PathOf(parent) + "/" + t.name;
    }
}
