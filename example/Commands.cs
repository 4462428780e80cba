// The console's commands: `NAME METHOD [ARG]`, `wait SECONDS`, `key KEY`, `show NAME`.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Runs one frame with the command in it (or, for wait, the frames that cover the time).</summary>
    public static void Do(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "": return;
            case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return;
            case "key" when Enum.TryParse(rest, out KeyCode key):
                Engine.KeyUp(key);
                Engine.Frame();
                return;
            case "wait":
            case "key": Engine.Log("cannot read: " + line); return;
            case "show": Engine.Frame(() => Engine.Log(Show(rest))); return;
            default: Engine.Frame(() => Call(words[0], rest)); return;
        }
    }

    /// <summary>Calls a public method of the active object as a button's onClick would.</summary>
    static void Call(string name, string rest)
    {
        var words = rest.Split(' ', 2);
        var target = GameObject.Find(name);
        if (!target) { Engine.Log("no active object " + name); return; }
        foreach (var c in target.GetComponents<MonoBehaviour>())
        {
            var m = Array.Find(c.GetType().GetMethods(), x => x.Name == words[0] && x.GetParameters().Length <= 1);
            if (m == null) continue;
            var p = m.GetParameters();
            try { m.Invoke(c, p.Length == 0 ? null : new[] { Argument(p[0].ParameterType, words.Length > 1 ? words[1] : "") }); }
            catch (TargetInvocationException e) { Engine.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return;
        }
        Engine.Log(name + " has no method " + words[0]);
    }

    /// <summary>A bool, number or string as written, or the named object's component of the type.</summary>
    static object Argument(Type type, string arg)
    {
        if (!typeof(Component).IsAssignableFrom(type)) return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        var g = GameObject.Find(arg);
        return g ? Array.Find(g.GetComponents<Component>(), type.IsInstanceOfType) : null;
    }

    public static string Show(string name)
    {
        var g = Engine.Named(name);
        if (!g) return name + " not found";
        var text = TextOf(g.transform);
        return name + " active=" + g.activeInHierarchy + " position=" + g.transform.position + (text == null ? "" : " text=\"" + text.text + "\"");
    }

    static Text TextOf(Transform t)
    {
        var text = t.GetComponent<Text>();
        for (int i = 0; text == null && i < t.childCount; i++) text = TextOf(t.GetChild(i));
        return text;
    }
}
