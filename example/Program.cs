// The start: plays the engine's part for the scripts in the Unity stand-in (stubs/). It loads the
// menu, then reads one command a line until the input ends or the game quits.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
Commands.Load(0);
// isQuitting is checked before the read, so no line is taken after a quit; a null from ReadLine
// means the input has ended.
for (string line; !Application.isQuitting && (line = Console.ReadLine()) != null;) Commands.Do(line);

public static class Commands
{
    /// <summary>
    /// Starts at -1, as Engine.scene does, so the first Load(0) prints scene 0.
    /// </summary>
    static int shown = -1;

    public static void Load(int scene)
    {
        Engine.Load(scene);
        Report();
    }

    /// <summary>mouse X Y, down, up, wait S, call NAME METHOD, show NAME.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The text after the command word, with inner spaces kept: "show   Main Camera" gives
        // "Main Camera".
        var rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "mouse":
                    var camera = Camera.main ?? throw new Exception("no camera in this scene");
                    // Uses the camera's position at this moment, so the same world point maps to
                    // another screen point once the camera has moved.
                    Input.SetMouse(camera.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0)));
                    break;
                case "down":
                case "up":
                    // Scripts see the press or release only in the next frame that a wait runs.
                    Input.SetButton(words[0] == "down");
                    break;
                case "wait":
                    // Seconds become 0.02-second frames, rounded half to even: wait 1 runs 50
                    // frames, and wait 0.01 gives 0.5, which rounds to 0 and runs none.
                    for (int i = (int)Math.Round(Number(words[1]) / Time.deltaTime); i > 0; i--)
                    {
                        Engine.Frame();
                        Report();
                    }
                    break;
                case "call":
                    // The last word is the method and the rest is the object's name; the first
                    // component with a public method of that name is invoked with no arguments.
                    var method = words[^1];
                    var target = Named(rest.Substring(0, rest.Length - method.Length).Trim()).GetComponents<Component>()
                        .FirstOrDefault(c => c.GetType().GetMethod(method) != null) ?? throw new Exception("no public method " + method);
                    target.GetType().GetMethod(method).Invoke(target, null);
                    Report();
                    break;
                case "show":
                    Show(Named(rest));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps a script's exception, so its inner message is shown; missing
            // arguments and unparsable numbers end up here too.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    static void Report()
    {
        if (Engine.scene != shown) Console.WriteLine("scene " + (shown = Engine.scene) + " loaded");
        if (Application.isQuitting) Console.WriteLine("quit");
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Unlike GameObject.Find, inactive objects count, so customers not yet called in can be shown;
    /// the first match by name wins.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.Find(o => o.name == name) ?? throw new Exception("no object named " + name);

    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + (g.activeInHierarchy ? " (active)" : " (inactive)"));
        foreach (var c in g.GetComponents<Component>())
        {
            var type = c.GetType();
            Console.WriteLine("  " + type.Name);
            foreach (var f in type.GetFields()) Console.WriteLine("    " + f.Name + " = " + Text(f.GetValue(c)));
            // Skips gameObject, transform and name, which Component and Object declare;
            // Behaviour's enabled is still shown.
            foreach (var p in type.GetProperties().Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)))
                Console.WriteLine("    " + p.Name + " = " + Text(p.GetValue(c)));
        }
    }

    /// <summary>
    /// string is tested before IEnumerable because a string is one; components and objects print by
    /// name rather than being walked; types that keep object's or ValueType's ToString list their
    /// fields, while Vector3 prints its own form, such as (1.00, 2.00, 0.00).
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        string s => "\"" + s + "\"",
        Component c => c.gameObject.name,
        UnityEngine.Object o => o.name,
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]",
        _ when value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType is var d && (d == typeof(object) || d == typeof(ValueType)) =>
            "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + " = " + Text(f.GetValue(value)))) + "}",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };
}
