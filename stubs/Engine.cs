// Stand-in for the Unity engine's player loop, the part that the host (the example, the tests)
// drives: one Step runs one frame in the engine's order (Start, Update, clips, coroutines,
// end of frame, delayed Destroys, scene load). Not the engine: no rendering, physics or input device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
public static class Engine {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Routine> routines = new List<Routine>();
    static readonly List<(double due, Object target)> doomed = new List<(double, Object)>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal static string activeScene = "", pendingScene;
    internal static double clock;
    internal static int frame;

    /// <summary>Every object of the running scene, in the order they were made.</summary>
    public static IReadOnlyList<GameObject> Objects => objects;

    /// <summary>False once Application.Quit was called.</summary>
    public static bool Running { get; internal set; } = true;

    /// <summary>Registers the builder that makes the objects of the named scene.</summary>
    public static void AddScene(string name, Action build) => scenes[name] = build;

    /// <summary>A GameObject kept out of the running scene, as a prefab asset is.</summary>
    public static GameObject Prefab(string name) => new GameObject(name, false);

    /// <summary>Holds a key down for the next frame.</summary>
    public static void Hold(KeyCode key) => Input.held.Add(key);

    /// <summary>Empties the world: objects, scenes, coroutines, the clock and held keys.</summary>
    public static void Clear() {
        foreach (var go in objects) go.live = false;
        objects.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear(); Input.held.Clear();
        activeScene = ""; pendingScene = null; clock = 0; frame = 0; Time.deltaTime = 0;
        Running = true; RenderTexture.active = null;
    }

    /// <summary>Runs one frame that lasts deltaTime seconds.</summary>
    public static void Step(float deltaTime) {
        frame++;
        clock += deltaTime;
        Time.deltaTime = deltaTime;
        foreach (var b in objects.ToList().SelectMany(go => go.components.ToList()).OfType<Behaviour>())
            if (b.gameObject.activeInHierarchy && b.enabled && b.gameObject.components.Contains(b)) b.Tick();
        foreach (var r in routines.ToList())
            if (r.wait is WaitForSeconds w ? clock >= r.since + w.seconds : !(r.wait is WaitForEndOfFrame) && r.frame < frame)
                Resume(r);
        foreach (var r in routines.ToList())
            if (r.wait is WaitForEndOfFrame) Resume(r);
        foreach (var d in doomed.Where(d => clock >= d.due).ToList()) {
            doomed.Remove(d);
            Object.DestroyNow(d.target);
        }
        Input.held.Clear();
        if (pendingScene != null) Load();
    }

    static void Load() {
        var name = pendingScene;
        pendingScene = null;
        if (!scenes.TryGetValue(name, out var build)) {
            Console.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return;
        }
        foreach (var go in objects.ToList()) Object.DestroyNow(go);
        routines.Clear(); doomed.Clear();
        activeScene = name;
        build();
    }

    internal static void Doom(Object target, float seconds) => doomed.Add((clock + seconds, target));

    internal static void StartRoutine(MonoBehaviour owner, IEnumerator it, string name) {
        var r = new Routine { owner = owner, it = it, name = name };
        routines.Add(r);
        Resume(r);
    }

    static void Resume(Routine r) {
        if (!routines.Contains(r)) return;
        if (!r.owner.gameObject.activeInHierarchy || !r.owner.gameObject.components.Contains(r.owner)) {
            routines.Remove(r);
            return;
        }
        bool more;
        try { more = r.it.MoveNext(); }
        catch (Exception e) { Console.WriteLine(e); more = false; }
        if (!more) { routines.Remove(r); return; }
        r.wait = r.it.Current;
        r.frame = frame;
        r.since = clock;
    }

    /// <summary>Calls a message method by name (private ones too), as the engine does; what it
    /// throws goes to the log and the frame goes on.</summary>
    internal static object Send(object target, string name, params object[] args) {
        var key = (target.GetType(), name);
        if (!methods.TryGetValue(key, out var m))
            methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
        try { return m?.Invoke(target, args); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); return null; }
    }
}

internal sealed class Routine {
    public MonoBehaviour owner;
    public IEnumerator it;
    public string name;
    public object wait;
    public int frame;
    public double since;
}

public sealed class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class WaitForEndOfFrame { }
}
