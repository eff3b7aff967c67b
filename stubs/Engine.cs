// Plain stand-in for the Unity engine, not the engine: the player loop, scenes, time, input, the
// camera and the application. The host (example/) registers the scenes' builders, sets the mouse
// and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int? pending;
        internal static int frames;
        static bool building;

        public static int scene { get; private set; } = -1;

        public static void Register(int index, Action builder) => builders[index] = builder;

        /// <summary>Destroys the current scene's objects, builds the scene and wakes what it made.</summary>
        public static void Load(int index)
        {
            foreach (var g in objects.Where(o => o.transform.parent == null).ToArray()) Remove(g);
            pending = null;
            scene = index;
            building = true;
            builders[index]();
            building = false;
            Wake();
        }

        public static void Frame()
        {
            frames++;
            Wake();
            foreach (var c in Live()) if (!c.started) { c.started = true; Send(c, "Start"); }
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.resumeAt <= Time.time + 1e-4f) Guard(r.Step);
            Input.EndFrame();
            foreach (var g in doomed.ToArray()) Remove(g);
            doomed.Clear();
            if (pending is int next) Load(next);
        }

        /// <summary>Behaviours enabled during a pass get their message from the next frame on.</summary>
        static void Each(string message)
        {
            foreach (var c in Live()) if (c.started && IsLive(c)) Send(c, message);
        }

        static Component[] Live() => Active<Component>().Where(IsLive).ToArray();

        /// <summary>The components of a type on the active objects, in scene order.</summary>
        internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        static bool IsLive(Component c) => c.gameObject.activeInHierarchy && (c is not Behaviour b || b.enabled);

        /// <summary>Awake, once, for every component of an active object, unless a scene is being built.</summary>
        internal static void Wake()
        {
            if (building) return;
            foreach (var o in objects.ToArray())
                if (o.activeInHierarchy)
                    foreach (var c in o.components.ToArray())
                        if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
        }

        /// <summary>An active object going inactive: OnDisable, and its coroutines stop.</summary>
        internal static void Disable(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in Tree(g).Where(d => d.activeInHierarchy).SelectMany(d => d.components).ToArray())
            {
                routines.RemoveAll(r => r.owner == c);
                if (c.awoken && IsLive(c)) Send(c, "OnDisable");
            }
        }

        static void Remove(GameObject g)
        {
            Disable(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var d in Tree(g).ToArray()) { objects.Remove(d); d.removed = true; }
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

        /// <summary>Calls a message by name, private or public, as Unity does.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Guard(() => m.Invoke(c, args));
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e); }
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => Engine.frames * deltaTime;
    }

    public static class Application
    {
        public static bool isQuitting { get; private set; }
        public static void Quit() => isQuitting = true;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>The mouse as the host sets it; Down and Up hold for the frame after the change.</summary>
    public static class Input
    {
        static bool held, pressed, released;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;

        public static void SetMouse(Vector2 screenPosition) => mousePosition = screenPosition;

        public static void SetButton(bool down)
        {
            if (down == held) return;
            held = down;
            if (down) pressed = true; else released = true;
        }

        internal static void EndFrame() => pressed = released = false;
    }

    /// <summary>An orthographic camera on a fixed 1920 x 1080 screen.</summary>
    public class Camera : Behaviour
    {
        const float width = 1920, height = 1080;
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main => Engine.objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float unit => orthographicSize * 2 / height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - width / 2) * unit, c.y + (p.y - height / 2) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / unit + width / 2, (p.y - c.y) / unit + height / 2, p.z - c.z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}
