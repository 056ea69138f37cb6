/*
 * Gives each test a cleared engine, a fresh persistentDataPath and captured console output, plus
 * helpers that step frames and build, count and find objects. Parallel runs are disabled because
 * tests share the engine, the console and stored preferences.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: no objects, a new persistentDataPath, the log captured.</summary>
public abstract class World : IDisposable {
    /// <summary>
    /// All stepping uses frames of 1/30 s.
    /// </summary>
    protected const float Frame = 1f / 30;
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected World() {
        Engine.Clear();
        // The path ends four folders below a new temporary folder, so "../../../.." leads back
        // inside it.
        Application.persistentDataPath = Path.Combine(Directory.CreateTempSubdirectory("ar").FullName, "a", "b", "c", "d");
        // Script output lands in Log for the asserts; Dispose restores the console.
        Console.SetOut(Log);
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Run(float seconds) {
        // The frame count is rounded, so Run(0.5f) steps 15 frames and Run(1.9f) steps 57.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
    }

    protected static void RunUntil(Func<bool> done) {
        for (int i = 0; !done(); i++) {
            // Fails after 10000 frames (about 333 s), so a condition that is never met cannot hang
            // the test run.
            Assert.True(i < 10000, "never happened");
            Engine.Step(Frame);
        }
    }

    protected static GameObject Make(string name, GameObject parent = null, bool active = true) {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // Activity is set after parenting, so an object made under an inactive parent is still
        // inactive in the hierarchy.
        go.SetActive(active);
        return go;
    }

    /// <summary>An Animation on go holding the named clips.</summary>
    protected static Animation Clips(GameObject go, params string[] names) {
        var anim = go.AddComponent<Animation>();
        foreach (var name in names) anim.AddClip(name);
        return anim;
    }

    protected static GameObject[] Many(string name, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, null, active)).ToArray();

    /// <summary>
    /// First throws when no object has the name.
    /// </summary>
    protected static GameObject Obj(string name) => Engine.Objects.First(go => go.name == name);

    protected static int Count(string name) => Engine.Objects.Count(go => go.name == name);

    /// <summary>Width and height from a PNG's header, after checking its signature.</summary>
    protected static (int, int) PngSize(string path) {
        var png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        // Reads a big-endian 32-bit integer; in the PNG header the width is at byte 16 and the
        // height at byte 20.
        int At(int i) => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
        return (At(16), At(20));
    }
}
