// The player's typed commands: each line feeds the stand-in engine input, runs frames or prints
// what the player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandIn;

public static class Commands
{
    // Loads the first scene, as the player starting the game would.
    public static void Begin()
    {
        // Must precede the load: Engine.LoadLevel looks the name up in the registered levels and
        // throws for an unknown one.
        Scenes.Register();
        Application.LoadLevel(Scenes.First);
    }

    /// <summary>
    /// Invariant culture, so a decimal point reads the same on every locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Run(string line)
    {
        // rest keeps inner spaces: "down left shift" gives "left shift", which Engine.Key reads as
        // LeftShift.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and # comments do nothing.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        string rest = line.Trim().Substring(w[0].Length).Trim();
        try
        {
            switch (w[0])
            {
                case "frames":
                    // Stops early once the game has quit: "frames 100" after a Quit in the third
                    // frame runs three.
                    for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) Engine.RunFrame();
                    break;
                case "down": Engine.Press(Engine.Key(rest)); break;
                case "up": Engine.Release(Engine.Key(rest)); break;
                case "look": Engine.Look(Number(w[1]), Number(w[2])); break;
                case "click": Engine.Click(Number(w[1]), Number(w[2])); break;
                case "type": Engine.Type(rest); break;
                case "screen":
                    // Labels with empty text are left out of the listing.
                    foreach (var item in Engine.Drawn.Where(i => i.kind != "label" || i.text != string.Empty)) Engine.Print(item.ToString());
                    foreach (var text in Engine.Live<GUIText>()) Engine.Print("guitext \"" + text.text + "\"");
                    break;
                case "find":
                    var go = GameObject.Find(rest);
                    Engine.Print(go != null ? Engine.Describe(go) : "no object " + rest);
                    break;
                // With no room yet, this guarded case takes both words; the plain cases below
                // apply only once PhotonNetwork.room is set.
                case "join" or "leave" when PhotonNetwork.room == null: Engine.Print(w[0] + ": no room joined yet"); break;
                case "join":
                    PhotonNetwork.Join(w[1], new Vector3(Number(w[2]), Number(w[3]), Number(w[4])));
                    break;
                case "leave": PhotonNetwork.Leave(rest); break;
                case "send": Send(w[1], w[2], w.Skip(3).ToArray()); break;
                default: Engine.Print("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
        {
            // A missing word, as in "look 5", shows as an index error and is reported as a missing
            // value; other exception types reach the caller.
            Engine.Print("cannot run \"" + line.Trim() + "\": " + (e is IndexOutOfRangeException ? "a value is missing" : e.Message));
        }
    }

    // Calls a method on the named object's scripts, its arguments read as the method's parameter types.
    static void Send(string objectName, string method, string[] args)
    {
        var go = GameObject.Find(objectName);
        // Every live script on the object whose method of that name takes exactly as many
        // parameters as were given; all of them are called.
        var targets = go == null ? new (Component, MethodInfo)[0] : Engine.Live<MonoBehaviour>().Where(c => c.gameObject == go)
            .Select(c => (c as Component, Engine.Method(c, method)))
            .Where(t => t.Item2 != null && t.Item2.GetParameters().Length == args.Length).ToArray();
        if (targets.Length == 0) Engine.Print("nothing takes " + objectName + " " + method);
        foreach (var (c, m) in targets)
            Engine.Call(c, m, m.GetParameters().Select((p, i) => Read(args[i], p.ParameterType)).ToArray());
    }

    static object Read(string s, Type type)
    {
        if (type == typeof(Vector3))
        {
            // Written "x,y,z" without spaces, because the line splits on spaces; fewer than three
            // numbers gives the missing-value message.
            var v = s.Split(',').Select(Number).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(string) || type == typeof(object)) return s;
        // For example "3" to an int parameter; unconvertible text raises FormatException, which
        // Run reports.
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }
}
