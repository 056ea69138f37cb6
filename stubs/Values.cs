// Stand-in for the Unity engine's value types and small statics: Vector3, Quaternion, Color, Rect,
// Mathf, Time, Input and the inspector attributes, with only the members the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
        new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
}

public struct Quaternion { }

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

public static class Time {
    /// <summary>The length of the current frame, in seconds.</summary>
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { Escape }

public static class Input {
    internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class HeaderAttribute : Attribute {
    public HeaderAttribute(string header) { }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class SpaceAttribute : Attribute {
    public SpaceAttribute(float height) { }
}
}
