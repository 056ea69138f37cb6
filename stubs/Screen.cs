// Stand-in for the Unity engine's screen and device side: Camera, RenderTexture, Texture2D,
// Application and PlayerPrefs. The renderer stand-in draws a blank screen; PNG encoding is handed
// on to StbImageWriteSharp. Preferences last across launches in a small file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine {
public class Camera : Behaviour {
    public RenderTexture targetTexture;

    /// <summary>The first enabled camera in the running scene.</summary>
    public static Camera main => Engine.objects.Where(go => go.activeInHierarchy)
        .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

    /// <summary>Draws the blank screen into the target texture.</summary>
    public void Render() => Array.Clear(targetTexture.pixels);
}

public enum TextureFormat { RGB24 }

public class RenderTexture : Object {
    public static RenderTexture active;
    internal readonly int width, height;
    internal readonly byte[] pixels;

    public RenderTexture(int width, int height, int depth) {
        this.width = width;
        this.height = height;
        pixels = new byte[width * height * 3];
    }
}

public class Texture2D : Object {
    readonly int width, height;
    readonly byte[] pixels;

    public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
        this.width = width;
        this.height = height;
        pixels = new byte[width * height * 3];
    }

    /// <summary>Copies a rectangle of RenderTexture.active into this texture at (destX, destY).</summary>
    public void ReadPixels(Rect source, int destX, int destY) {
        var from = RenderTexture.active ?? throw new InvalidOperationException("ReadPixels needs RenderTexture.active");
        for (int y = 0; y < (int)source.height; y++)
            Array.Copy(from.pixels, (((int)source.y + y) * from.width + (int)source.x) * 3,
                pixels, ((destY + y) * width + destX) * 3, (int)source.width * 3);
    }

    /// <summary>Uploads the pixels to the graphics card in the engine; nothing to do here.</summary>
    public void Apply() { }

    public byte[] EncodeToPNG() {
        var png = new MemoryStream();
        new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
        return png.ToArray();
    }
}

public static class Application {
    internal const int screenWidth = 854, screenHeight = 480;

    /// <summary>Where the app keeps its files; by default the engine's folder for it on Linux.</summary>
    public static string persistentDataPath { get; set; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DefaultCompany", "ARStory");

    /// <summary>Writes a PNG of the (blank) screen to filename under persistentDataPath.</summary>
    public static void CaptureScreenshot(string filename) {
        var path = Path.GetFullPath(Path.Combine(persistentDataPath, filename));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false).EncodeToPNG());
    }

    public static void Quit() => Engine.Running = false;
}

public static class PlayerPrefs {
    static Dictionary<string, string> values;
    static string file;

    static Dictionary<string, string> Values {
        get {
            var path = Path.Combine(Application.persistentDataPath, "prefs");
            if (path != file) {
                file = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }
    }

    public static int GetInt(string key) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
    public static void SetInt(string key, int value) => Set(key, value.ToString());
    public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
    public static void SetString(string key, string value) => Set(key, value);

    static void Set(string key, string value) {
        if (Values.TryGetValue(key, out var old) && old == value) return;
        values[key] = value;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
    }
}
}

namespace UnityEngine.SceneManagement {
public struct Scene {
    public string name;
}

public static class SceneManager {
    /// <summary>Loads the named scene at the end of this frame: the current scene's objects are
    /// destroyed and the builder the host registered for the name makes the new ones.</summary>
    public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;

    public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
}
}
